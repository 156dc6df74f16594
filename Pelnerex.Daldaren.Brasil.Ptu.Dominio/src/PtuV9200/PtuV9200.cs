/*
 * Models an order document as classes that XmlSerializer reads and writes: ct_ordemServico holds
 * identification, codes and flags, a wrapped list of ct_pedidoServico items and three annex
 * blocks, and each annex can point to a ct_identificacaoProfissionalSolic. The properties here
 * only store and return their fields, so the rules come from the serializer. Elements follow
 * property declaration order in the namespace named by each XmlType attribute. Null references and
 * null arrays are left out, and a value-typed element with a bool *Specified partner is written
 * only when that partner is true. Schema integers travel as strings, and date elements drop the
 * time of day.
 */
namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9200 {
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V92_00")]
    public partial class ct_ordemServico {
        
        /// <summary>
        /// Beneficiary block of the order. When it is null, the element is left out on write. A
        /// document without it leaves the field null after reading, so code that reads an order
        /// must check it before dereferencing. Its XML carries the base-class elements first,
        /// followed by the two name elements that the derived type adds.
        /// </summary>
        private ct_ordemServicoIdentificacaoBeneficiario identificacaoBeneficiarioField;
        
        /// <summary>
        /// Backing text for an element whose schema type is xs:integer. Because it is a string,
        /// this class never parses it or checks its range, and a value longer than any CLR integer
        /// type fits unchanged. Any check on the digits is left to XmlSerializer or to the caller
        /// that fills it.
        /// </summary>
        private string numeroTransacaoOrigemBeneficiarioField;
        
        /// <summary>
        /// Integer-typed element held as a string, like the one above. The property exists only on
        /// the order, not on the provider blocks. A null value omits the element on write, because
        /// the attribute does not mark it nillable.
        /// </summary>
        private string numeroTransacaoDaldarenSolicitanteField;
        
        /// <summary>
        /// Integer-typed code kept as text. It is separate from the codigoDaldaren inside each
        /// provider block, and nothing in these classes copies one into the other or checks that
        /// they agree.
        /// </summary>
        private string codigoDaldarenSolicitanteField;
        
        /// <summary>
        /// Requesting provider, typed ct_identificacaoPrestadorSolicit with seven elements. The
        /// executing provider below uses a narrower three-element type, so the two blocks cannot be
        /// swapped or assigned to each other.
        /// </summary>
        private ct_identificacaoPrestadorSolicit prestadorSolicitanteField;
        
        /// <summary>
        /// Executing provider, holding only the code pair and numeroCBO. Leaving it null removes
        /// the element entirely rather than writing an empty block.
        /// </summary>
        private ct_identificacaoPrestadorExecutComp prestadorExecutanteField;

        /// <summary>
        /// Plain string with no DataType, so any text, including an empty string, is written as is.
        /// An empty string yields an empty element, while null yields no element.
        /// </summary>
        private string codigoCIDField;

        /// <summary>
        /// Enum with no Specified partner, so it is always written. An order whose flag was never
        /// assigned still emits the enum's default value, and a reader cannot tell that apart from
        /// an explicit choice of that value.
        /// </summary>
        private st_simNao idUrgenciaEmergenciaField;
        
        /// <summary>
        /// Date written only when dataSugeridaInternacaoFieldSpecified is true. Setting the date
        /// alone does not put it in the XML.
        /// </summary>
        private System.DateTime dataSugeridaInternacaoField;
        
        /// <summary>
        /// Switch for the date above. It must be set true alongside the date, or the date is
        /// silently left out. XmlSerializer sets it true when the element is present on read, so
        /// false after reading means the date was absent and the DateTime holds its default.
        /// </summary>
        private bool dataSugeridaInternacaoFieldSpecified;

        /// <summary>
        /// Date with no Specified partner, so it is always written. If it is never assigned,
        /// DateTime.MinValue goes out as 0001-01-01. Because DataType is date, a value such as
        /// 10:30 on a given day is written as that day alone.
        /// </summary>
        private System.DateTime dataValidadeAutorizacaoField;
        
        /// <summary>
        /// Another always-written enum. Unknown text in an incoming document makes deserialization
        /// fail instead of leaving a default.
        /// </summary>
        private st_simNao idRNField;
        
        /// <summary>
        /// Optional enum whose output depends on tpInternacaoFieldSpecified. Assigning a value
        /// without setting that flag writes nothing.
        /// </summary>
        private st_tpInternacao tpInternacaoField;
        
        /// <summary>
        /// Presence flag for tpInternacao. It is set on read when the element exists and must be
        /// set by hand before writing.
        /// </summary>
        private bool tpInternacaoFieldSpecified;
        
        /// <summary>
        /// Always-written enum, with no optional form here.
        /// </summary>
        private st_idAcidente idAcidenteField;
        
        /// <summary>
        /// Optional enum paired with tpSexoFieldSpecified. A reader that gets false should treat
        /// the enum's value as meaningless, since it is only the type default.
        /// </summary>
        private st_tpSexo tpSexoField;
        
        /// <summary>
        /// Gate for tpSexo on write, and the record of its presence after read.
        /// </summary>
        private bool tpSexoFieldSpecified;
        
        /// <summary>
        /// Integer-typed element kept as text. Leading zeros and surrounding text pass through this
        /// class untouched, because no conversion happens here.
        /// </summary>
        private string nrIdadeField;
        
        /// <summary>
        /// Plain string without an integer DataType, unlike its integer-typed neighbours, so its
        /// text is not constrained to integer form here.
        /// </summary>
        private string numeroVersaoPTUField;

        /// <summary>
        /// Free text. A null value omits the element, and nothing in this class limits its length.
        /// </summary>
        private string observacaoField;
        
        /// <summary>
        /// Free text, handled the same way as observacao: a null value means no element.
        /// </summary>
        private string indicacaoClinicaField;
        
        /// <summary>
        /// Always-written enum, so it appears in every serialized order even when never assigned.
        /// </summary>
        private st_simNao idLiminarField;
        
        /// <summary>
        /// Integer-typed code held as a string. A value with leading zeros keeps them in memory,
        /// because nothing converts it to a number.
        /// </summary>
        private string cdIBGEField;
        
        /// <summary>
        /// Plain string with no DataType. Null omits it.
        /// </summary>
        private string nrVerTissField;
        
        /// <summary>
        /// Always-written enum. The class does not tie its value to which annex blocks are set; all
        /// three annexes may be null or filled whatever it holds.
        /// </summary>
        private st_tpguia tipoGuiaField;
        
        /// <summary>
        /// Optional enum. It is emitted only when idCoberturaEspecialFieldSpecified is true.
        /// </summary>
        private st_tpCobertura idCoberturaEspecialField;
        
        /// <summary>
        /// Presence flag for idCoberturaEspecial, following the same read and write rules as the
        /// other Specified flags.
        /// </summary>
        private bool idCoberturaEspecialFieldSpecified;
        
        /// <summary>
        /// Optional enum gated by saudeOcupacionalFieldSpecified.
        /// </summary>
        private st_saudeOcupacional saudeOcupacionalField;
        
        /// <summary>
        /// Presence flag for saudeOcupacional. It must be kept in step with the value by whoever
        /// fills the order.
        /// </summary>
        private bool saudeOcupacionalFieldSpecified;
        
        /// <summary>
        /// Serialized as a wrapper element named blocoServicoAutorizado holding one
        /// servicoAutorizado child per item, in array order. A null array omits the wrapper. An
        /// empty array writes the wrapper with no children.
        /// </summary>
        private ct_pedidoServico[] blocoServicoAutorizadoField;
        
        /// <summary>
        /// First of three annex blocks. Each is an independent reference that is written only when
        /// not null, and they share no fields with one another.
        /// </summary>
        private ct_dadosAnexoOPME dadosAnexoOPMEField;
        
        /// <summary>
        /// Annex block written only when set. Its fields are separate from those of the radio
        /// annex, even where the names match.
        /// </summary>
        private ct_dadosAnexoQuimio dadosAnexoQuimioField;
        
        /// <summary>
        /// Last element of the order, so its XML follows the other annexes, because output order
        /// follows declaration order.
        /// </summary>
        private ct_dadosAnexoRadio dadosAnexoRadioField;
        
        /// <remarks/>
        public ct_ordemServicoIdentificacaoBeneficiario identificacaoBeneficiario {
            // Returns the stored reference itself, so changes made through the returned object
            // alter this order directly.
            get {
                return this.identificacaoBeneficiarioField;
            }
            set {
                this.identificacaoBeneficiarioField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroTransacaoOrigemBeneficiario {
            // Getter returns the text exactly as set or as read from XML.
            get {
                return this.numeroTransacaoOrigemBeneficiarioField;
            }
            set {
                this.numeroTransacaoOrigemBeneficiarioField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroTransacaoDaldarenSolicitante {
            get {
                return this.numeroTransacaoDaldarenSolicitanteField;
            }
            set {
                this.numeroTransacaoDaldarenSolicitanteField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoDaldarenSolicitante {
            get {
                return this.codigoDaldarenSolicitanteField;
            }
            set {
                this.codigoDaldarenSolicitanteField = value;
            }
        }
        
        /// <remarks/>
        public ct_identificacaoPrestadorSolicit prestadorSolicitante {
            get {
                return this.prestadorSolicitanteField;
            }
            set {
                this.prestadorSolicitanteField = value;
            }
        }
        
        /// <remarks/>
        public ct_identificacaoPrestadorExecutComp prestadorExecutante {
            get {
                return this.prestadorExecutanteField;
            }
            set {
                this.prestadorExecutanteField = value;
            }
        }
        
        /// <remarks/>
        public string codigoCID {
            get {
                return this.codigoCIDField;
            }
            set {
                this.codigoCIDField = value;
            }
        }
        
        /// <remarks/>
        public st_simNao idUrgenciaEmergencia {
            get {
                return this.idUrgenciaEmergenciaField;
            }
            set {
                this.idUrgenciaEmergenciaField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataSugeridaInternacao {
            // Reading this value is only meaningful when dataSugeridaInternacaoSpecified is true;
            // otherwise it is DateTime's default.
            get {
                return this.dataSugeridaInternacaoField;
            }
            set {
                this.dataSugeridaInternacaoField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataSugeridaInternacaoSpecified {
            // Excluded from the XML itself by XmlIgnore. XmlSerializer uses it only to decide
            // whether dataSugeridaInternacao is written and to report whether it was read.
            get {
                return this.dataSugeridaInternacaoFieldSpecified;
            }
            set {
                this.dataSugeridaInternacaoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataValidadeAutorizacao {
            // After reading, the time of day is midnight, because the element carries a date only.
            get {
                return this.dataValidadeAutorizacaoField;
            }
            set {
                this.dataValidadeAutorizacaoField = value;
            }
        }
        
        /// <remarks/>
        public st_simNao idRN {
            get {
                return this.idRNField;
            }
            set {
                this.idRNField = value;
            }
        }
        
        /// <remarks/>
        public st_tpInternacao tpInternacao {
            get {
                return this.tpInternacaoField;
            }
            set {
                this.tpInternacaoField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tpInternacaoSpecified {
            // Excluded from the output; it only gates and reports tpInternacao.
            get {
                return this.tpInternacaoFieldSpecified;
            }
            set {
                this.tpInternacaoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public st_idAcidente idAcidente {
            get {
                return this.idAcidenteField;
            }
            set {
                this.idAcidenteField = value;
            }
        }
        
        /// <remarks/>
        public st_tpSexo tpSexo {
            get {
                return this.tpSexoField;
            }
            set {
                this.tpSexoField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tpSexoSpecified {
            // Excluded from the output; it only gates and reports tpSexo.
            get {
                return this.tpSexoFieldSpecified;
            }
            set {
                this.tpSexoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string nrIdade {
            get {
                return this.nrIdadeField;
            }
            set {
                this.nrIdadeField = value;
            }
        }
        
        /// <remarks/>
        public string numeroVersaoPTU {
            get {
                return this.numeroVersaoPTUField;
            }
            set {
                this.numeroVersaoPTUField = value;
            }
        }

        /// <remarks/>
        public string observacao {
            get {
                return this.observacaoField;
            }
            set {
                this.observacaoField = value;
            }
        }
        
        /// <remarks/>
        public string indicacaoClinica {
            get {
                return this.indicacaoClinicaField;
            }
            set {
                this.indicacaoClinicaField = value;
            }
        }
        
        /// <remarks/>
        public st_simNao idLiminar {
            get {
                return this.idLiminarField;
            }
            set {
                this.idLiminarField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string cdIBGE {
            get {
                return this.cdIBGEField;
            }
            set {
                this.cdIBGEField = value;
            }
        }
        
        /// <remarks/>
        public string nrVerTiss {
            get {
                return this.nrVerTissField;
            }
            set {
                this.nrVerTissField = value;
            }
        }
        
        /// <remarks/>
        public st_tpguia tipoGuia {
            get {
                return this.tipoGuiaField;
            }
            set {
                this.tipoGuiaField = value;
            }
        }
        
        /// <remarks/>
        public st_tpCobertura idCoberturaEspecial {
            get {
                return this.idCoberturaEspecialField;
            }
            set {
                this.idCoberturaEspecialField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idCoberturaEspecialSpecified {
            // Excluded from the output; it only gates and reports idCoberturaEspecial.
            get {
                return this.idCoberturaEspecialFieldSpecified;
            }
            set {
                this.idCoberturaEspecialFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public st_saudeOcupacional saudeOcupacional {
            get {
                return this.saudeOcupacionalField;
            }
            set {
                this.saudeOcupacionalField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool saudeOcupacionalSpecified {
            // Excluded from the output; it only gates and reports saudeOcupacional.
            get {
                return this.saudeOcupacionalFieldSpecified;
            }
            set {
                this.saudeOcupacionalFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlArrayItemAttribute("servicoAutorizado", IsNullable=false)]
        public ct_pedidoServico[] blocoServicoAutorizado {
            // Returns the same array instance, so replacing an item through it changes this order.
            // Appending requires assigning a new, larger array, since arrays have a fixed length.
            get {
                return this.blocoServicoAutorizadoField;
            }
            set {
                this.blocoServicoAutorizadoField = value;
            }
        }
        
        /// <remarks/>
        public ct_dadosAnexoOPME dadosAnexoOPME {
            // Null here means the annex is absent from the document.
            get {
                return this.dadosAnexoOPMEField;
            }
            set {
                this.dadosAnexoOPMEField = value;
            }
        }
        
        /// <remarks/>
        public ct_dadosAnexoQuimio dadosAnexoQuimio {
            get {
                return this.dadosAnexoQuimioField;
            }
            set {
                this.dadosAnexoQuimioField = value;
            }
        }
        
        /// <remarks/>
        public ct_dadosAnexoRadio dadosAnexoRadio {
            get {
                return this.dadosAnexoRadioField;
            }
            set {
                this.dadosAnexoRadioField = value;
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ptu.daldaren.coop.br/schemas/V92_00")]
    public partial class ct_ordemServicoIdentificacaoBeneficiario : ct_identificacaoBeneficiario {
        
        /// <summary>
        /// Written after all elements of the base class ct_identificacaoBeneficiario, because
        /// XmlSerializer emits base members before derived ones. Null omits the element.
        /// </summary>
        private string nomeBeneficiarioField;
        /// <summary>
        /// Second and last derived element. Null leaves it out, so a document may carry
        /// nomeBeneficiario without it.
        /// </summary>
        private string nomeSocialField;

        /// <remarks/>
        public string nomeBeneficiario {
            get {
                return this.nomeBeneficiarioField;
            }
            set {
                this.nomeBeneficiarioField = value;
            }
        }

        /// <remarks/>
        public string nomeSocial {
            get {
                return this.nomeSocialField;
            }
            set {
                this.nomeSocialField = value;
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V92_00")]
    public partial class ct_identificacaoPrestadorSolicit {
        
        /// <summary>
        /// Integer-typed provider code held as text. It pairs with codigoPrestador below to
        /// identify the requesting side.
        /// </summary>
        private string codigoDaldarenField;
        
        /// <summary>
        /// Integer-typed code kept as a string. Nothing here checks it against the order-level
        /// codes.
        /// </summary>
        private string codigoPrestadorField;
        
        /// <summary>
        /// Name text. Null omits the element.
        /// </summary>
        private string nomePrestadorSolicField;
        
        /// <summary>
        /// Always-written enum. Unknown text on read makes deserialization fail.
        /// </summary>
        private st_siglaConselho siglaConselhoField;
        
        /// <summary>
        /// Plain string. Its meaning depends on siglaConselho and unidadeFederativa, but the class
        /// keeps the three independent.
        /// </summary>
        private string numeroConselhoField;
        
        /// <summary>
        /// Always-written enum, with no optional form.
        /// </summary>
        private st_unidadeFederativa unidadeFederativaField;
        
        /// <summary>
        /// Plain string, also present in the executing-provider type. The two copies are separate
        /// fields.
        /// </summary>
        private string numeroCBOField;
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoDaldaren {
            get {
                return this.codigoDaldarenField;
            }
            set {
                this.codigoDaldarenField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoPrestador {
            get {
                return this.codigoPrestadorField;
            }
            set {
                this.codigoPrestadorField = value;
            }
        }
        
        /// <remarks/>
        public string nomePrestadorSolic {
            get {
                return this.nomePrestadorSolicField;
            }
            set {
                this.nomePrestadorSolicField = value;
            }
        }
        
        /// <remarks/>
        public st_siglaConselho siglaConselho {
            get {
                return this.siglaConselhoField;
            }
            set {
                this.siglaConselhoField = value;
            }
        }
        
        /// <remarks/>
        public string numeroConselho {
            get {
                return this.numeroConselhoField;
            }
            set {
                this.numeroConselhoField = value;
            }
        }
        
        /// <remarks/>
        public st_unidadeFederativa unidadeFederativa {
            get {
                return this.unidadeFederativaField;
            }
            set {
                this.unidadeFederativaField = value;
            }
        }
        
        /// <remarks/>
        public string numeroCBO {
            get {
                return this.numeroCBOField;
            }
            set {
                this.numeroCBOField = value;
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V92_00")]
    public partial class ct_identificacaoPrestadorExecutComp {
        
        /// <summary>
        /// Same element name as in ct_identificacaoPrestadorSolicit but a distinct class, so each
        /// block is filled on its own.
        /// </summary>
        private string codigoDaldarenField;
        
        /// <summary>
        /// Integer-typed code held as text. Null omits the element.
        /// </summary>
        private string codigoPrestadorField;
        
        /// <summary>
        /// Last of the three elements; it is written after the two codes.
        /// </summary>
        private string numeroCBOField;
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoDaldaren {
            get {
                return this.codigoDaldarenField;
            }
            set {
                this.codigoDaldarenField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string codigoPrestador {
            get {
                return this.codigoPrestadorField;
            }
            set {
                this.codigoPrestadorField = value;
            }
        }
        
        /// <remarks/>
        public string numeroCBO {
            get {
                return this.numeroCBOField;
            }
            set {
                this.numeroCBOField = value;
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V92_00")]
    public partial class ct_pedidoServico {
        
        /// <summary>
        /// Service identification. Null omits the element, and a reader must check for it.
        /// </summary>
        private ct_servico servicoField;
        
        /// <summary>
        /// Decimal with no Specified partner, so it is always written. An item whose quantity was
        /// never set goes out as 0.
        /// </summary>
        private decimal quantidadeServicoField;
        
        /// <summary>
        /// Free text. Null omits it.
        /// </summary>
        private string descricaoServicoField;
        
        /// <summary>
        /// Written only when valorFieldSpecified is true. A price of 0 with the flag true is
        /// emitted, while any price with the flag false is dropped.
        /// </summary>
        private decimal valorField;
        
        /// <summary>
        /// Presence flag for valor. It is set on read when the element exists.
        /// </summary>
        private bool valorFieldSpecified;
        
        /// <summary>
        /// Plain string. Null omits it.
        /// </summary>
        private string codigoAnvisaField;
        
        /// <summary>
        /// Plain string. Null omits it.
        /// </summary>
        private string referenciaMaterialFabricanteField;
        
        /// <summary>
        /// Always-written enum, so every item carries it even when it was never chosen.
        /// </summary>
        private st_tpAnexo tpAnexoField;
        
        /// <summary>
        /// Date gated by dataProvFieldSpecified. Only the date part is written.
        /// </summary>
        private System.DateTime dataProvField;
        
        /// <summary>
        /// Presence flag for dataProv.
        /// </summary>
        private bool dataProvFieldSpecified;
        
        /// <summary>
        /// Optional decimal gated by totalDosagemFieldSpecified. Its default of 0 is never emitted
        /// unless the flag is set.
        /// </summary>
        private decimal totalDosagemField;
        
        /// <summary>
        /// Presence flag for totalDosagem.
        /// </summary>
        private bool totalDosagemFieldSpecified;
        
        /// <summary>
        /// Integer-typed element kept as a string, despite the unit-like name, so no numeric
        /// conversion happens here.
        /// </summary>
        private string unMedicamentoField;
        
        /// <summary>
        /// Optional enum gated by cdViaAdminFieldSpecified.
        /// </summary>
        private st_cdViaAdmin cdViaAdminField;
        
        /// <summary>
        /// Presence flag for cdViaAdmin.
        /// </summary>
        private bool cdViaAdminFieldSpecified;
        
        /// <summary>
        /// Integer-typed element held as text.
        /// </summary>
        private string qtFrequenciaField;
        
        /// <summary>
        /// Optional enum gated by tpOrdemFieldSpecified. It is the last element of each item.
        /// </summary>
        private st_tpOrdem tpOrdemField;
        
        /// <summary>
        /// Presence flag for tpOrdem.
        /// </summary>
        private bool tpOrdemFieldSpecified;

        /// <remarks/>
        public ct_servico servico {
            get {
                return this.servicoField;
            }
            set {
                this.servicoField = value;
            }
        }
        
        /// <remarks/>
        public decimal quantidadeServico {
            // Returns 0 when the element was never set.
            get {
                return this.quantidadeServicoField;
            }
            set {
                this.quantidadeServicoField = value;
            }
        }
        
        /// <remarks/>
        public string descricaoServico {
            get {
                return this.descricaoServicoField;
            }
            set {
                this.descricaoServicoField = value;
            }
        }
        
        /// <remarks/>
        public decimal valor {
            get {
                return this.valorField;
            }
            set {
                this.valorField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool valorSpecified {
            // Excluded from the output; it only gates and reports valor.
            get {
                return this.valorFieldSpecified;
            }
            set {
                this.valorFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string codigoAnvisa {
            get {
                return this.codigoAnvisaField;
            }
            set {
                this.codigoAnvisaField = value;
            }
        }
        
        /// <remarks/>
        public string referenciaMaterialFabricante {
            get {
                return this.referenciaMaterialFabricanteField;
            }
            set {
                this.referenciaMaterialFabricanteField = value;
            }
        }
        
        /// <remarks/>
        public st_tpAnexo tpAnexo {
            get {
                return this.tpAnexoField;
            }
            set {
                this.tpAnexoField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataProv {
            get {
                return this.dataProvField;
            }
            set {
                this.dataProvField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataProvSpecified {
            get {
                return this.dataProvFieldSpecified;
            }
            set {
                this.dataProvFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal totalDosagem {
            get {
                return this.totalDosagemField;
            }
            set {
                this.totalDosagemField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool totalDosagemSpecified {
            get {
                return this.totalDosagemFieldSpecified;
            }
            set {
                this.totalDosagemFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string unMedicamento {
            get {
                return this.unMedicamentoField;
            }
            set {
                this.unMedicamentoField = value;
            }
        }
        
        /// <remarks/>
        public st_cdViaAdmin cdViaAdmin {
            get {
                return this.cdViaAdminField;
            }
            set {
                this.cdViaAdminField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cdViaAdminSpecified {
            get {
                return this.cdViaAdminFieldSpecified;
            }
            set {
                this.cdViaAdminFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtFrequencia {
            get {
                return this.qtFrequenciaField;
            }
            set {
                this.qtFrequenciaField = value;
            }
        }
        
        /// <remarks/>
        public st_tpOrdem tpOrdem {
            get {
                return this.tpOrdemField;
            }
            set {
                this.tpOrdemField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tpOrdemSpecified {
            get {
                return this.tpOrdemFieldSpecified;
            }
            set {
                this.tpOrdemFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V92_00")]
    public partial class ct_dadosAnexoOPME {
        
        /// <summary>
        /// Free text. Null omits it.
        /// </summary>
        private string dsOPMEField;
        
        /// <summary>
        /// Free text. Null omits it.
        /// </summary>
        private string justificativaTecnicaField;
        
        /// <summary>
        /// Free text. Null omits it.
        /// </summary>
        private string especMatSolicField;
        
        /// <summary>
        /// The property exposing this field starts with an upper-case P, and XmlSerializer takes
        /// the element name from the property, so the XML element is ProfissionalSolicitanteOPME.
        /// Renaming the property changes the element name in every document.
        /// </summary>
        private ct_identificacaoProfissionalSolic profissionalSolicitanteOPMEField;
        
        /// <remarks/>
        public string dsOPME {
            get {
                return this.dsOPMEField;
            }
            set {
                this.dsOPMEField = value;
            }
        }
        
        /// <remarks/>
        public string justificativaTecnica {
            get {
                return this.justificativaTecnicaField;
            }
            set {
                this.justificativaTecnicaField = value;
            }
        }
        
        /// <remarks/>
        public string especMatSolic {
            get {
                return this.especMatSolicField;
            }
            set {
                this.especMatSolicField = value;
            }
        }
        
        /// <remarks/>
        public ct_identificacaoProfissionalSolic ProfissionalSolicitanteOPME {
            // Returns the shared ct_identificacaoProfissionalSolic instance, not a copy.
            get {
                return this.profissionalSolicitanteOPMEField;
            }
            set {
                this.profissionalSolicitanteOPMEField = value;
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V92_00")]
    public partial class ct_identificacaoProfissionalSolic {
        
        /// <summary>
        /// Name text. Null omits it.
        /// </summary>
        private string nomeProfissionalField;
        
        /// <summary>
        /// Integer-typed element stored as a string, so leading zeros and length are kept exactly
        /// as given.
        /// </summary>
        private string numeroTelefoneField;
        
        /// <summary>
        /// Plain string. Nothing here checks its format.
        /// </summary>
        private string enderecoEmailField;
        
        /// <remarks/>
        public string nomeProfissional {
            get {
                return this.nomeProfissionalField;
            }
            set {
                this.nomeProfissionalField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroTelefone {
            get {
                return this.numeroTelefoneField;
            }
            set {
                this.numeroTelefoneField = value;
            }
        }
        
        /// <remarks/>
        public string enderecoEmail {
            get {
                return this.enderecoEmailField;
            }
            set {
                this.enderecoEmailField = value;
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V92_00")]
    public partial class ct_dadosAnexoQuimio {
        
        /// <summary>
        /// Free text. Null omits it.
        /// </summary>
        private string descricaoDiagCitHistField;
        
        /// <summary>
        /// Free text. Null omits it.
        /// </summary>
        private string informacoesRelevantesField;
        
        /// <summary>
        /// Free text. Null omits it.
        /// </summary>
        private string planoTerapeuticoField;
        
        /// <summary>
        /// Free text. Null omits it.
        /// </summary>
        private string dsQuimioField;
        
        /// <summary>
        /// Decimal with no Specified partner, so it is always written, as 0 if never assigned.
        /// </summary>
        private decimal alturaBenefField;
        
        /// <summary>
        /// Always-written decimal, like alturaBenef.
        /// </summary>
        private decimal pesoBenefField;
        
        /// <summary>
        /// Stored on its own. This class does not derive it from alturaBenef and pesoBenef, so a
        /// caller must keep the three consistent.
        /// </summary>
        private decimal supCorpField;
        
        /// <summary>
        /// Optional date gated by dataDiagFieldSpecified.
        /// </summary>
        private System.DateTime dataDiagField;
        
        /// <summary>
        /// Presence flag for dataDiag.
        /// </summary>
        private bool dataDiagFieldSpecified;
        
        /// <summary>
        /// Unwrapped list: each entry becomes a sibling cdCID element in array order, with no
        /// wrapper. A null array writes none. On read, repeated cdCID elements collect into a new
        /// array.
        /// </summary>
        private string[] cdCIDField;
        
        /// <summary>
        /// Always-written enum. Unknown text on read makes deserialization fail.
        /// </summary>
        private st_estadTumor estadTumorField;
        
        /// <summary>
        /// Always-written enum.
        /// </summary>
        private st_cdFinalidade cdFinalidadeField;
        
        /// <summary>
        /// Always-written enum.
        /// </summary>
        private st_cdEcog cdEcogField;
        
        /// <summary>
        /// Always-written enum.
        /// </summary>
        private st_tpQuimio tpQuimioField;
        
        /// <summary>
        /// Integer-typed element held as text. It and the two counts below are independent strings,
        /// and any relation between them is up to the caller.
        /// </summary>
        private string numeroCiclosField;
        
        /// <summary>
        /// Integer-typed element held as text.
        /// </summary>
        private string cicloAtualField;
        
        /// <summary>
        /// Integer-typed element held as text.
        /// </summary>
        private string intervaloCiclosField;
        
        /// <summary>
        /// Free text. Null omits it.
        /// </summary>
        private string dsCirurgiaField;
        
        /// <summary>
        /// Optional date gated by dtCirurgiaFieldSpecified. Only the date part is written.
        /// </summary>
        private System.DateTime dtCirurgiaField;
        
        /// <summary>
        /// Presence flag for dtCirurgia.
        /// </summary>
        private bool dtCirurgiaFieldSpecified;
        
        /// <summary>
        /// Free text. Null omits it.
        /// </summary>
        private string dsAreaIrradField;
        
        /// <summary>
        /// Optional date gated by dtIrradFieldSpecified.
        /// </summary>
        private System.DateTime dtIrradField;
        
        /// <summary>
        /// Presence flag for dtIrrad.
        /// </summary>
        private bool dtIrradFieldSpecified;
        
        /// <summary>
        /// Optional enum. This and the two classifications below each have their own flag, so any
        /// subset of the three can be written.
        /// </summary>
        private st_clMetastase clMetastaseField;
        
        /// <summary>
        /// Presence flag for clMetastase.
        /// </summary>
        private bool clMetastaseFieldSpecified;

        /// <summary>
        /// Optional enum gated by clNoduloFieldSpecified.
        /// </summary>
        private st_clNodulo clNoduloField;

        /// <summary>
        /// Presence flag for clNodulo.
        /// </summary>
        private bool clNoduloFieldSpecified;

        /// <summary>
        /// Optional enum gated by clTumorFieldSpecified.
        /// </summary>
        private st_clTumor clTumorField;
        
        /// <summary>
        /// Presence flag for clTumor.
        /// </summary>
        private bool clTumorFieldSpecified;
        
        /// <summary>
        /// Integer-typed element kept as a string.
        /// </summary>
        private string qtDiasCicloAtualField;
        
        /// <summary>
        /// Exposed through a property with an upper-case P, so the element is named
        /// ProfissionalSolicitanteQuimio.
        /// </summary>
        private ct_identificacaoProfissionalSolic profissionalSolicitanteQuimioField;
        
        /// <remarks/>
        public string descricaoDiagCitHist {
            get {
                return this.descricaoDiagCitHistField;
            }
            set {
                this.descricaoDiagCitHistField = value;
            }
        }
        
        /// <remarks/>
        public string informacoesRelevantes {
            get {
                return this.informacoesRelevantesField;
            }
            set {
                this.informacoesRelevantesField = value;
            }
        }
        
        /// <remarks/>
        public string planoTerapeutico {
            get {
                return this.planoTerapeuticoField;
            }
            set {
                this.planoTerapeuticoField = value;
            }
        }
        
        /// <remarks/>
        public string dsQuimio {
            get {
                return this.dsQuimioField;
            }
            set {
                this.dsQuimioField = value;
            }
        }
        
        /// <remarks/>
        public decimal alturaBenef {
            get {
                return this.alturaBenefField;
            }
            set {
                this.alturaBenefField = value;
            }
        }
        
        /// <remarks/>
        public decimal pesoBenef {
            get {
                return this.pesoBenefField;
            }
            set {
                this.pesoBenefField = value;
            }
        }
        
        /// <remarks/>
        public decimal supCorp {
            get {
                return this.supCorpField;
            }
            set {
                this.supCorpField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataDiag {
            get {
                return this.dataDiagField;
            }
            set {
                this.dataDiagField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataDiagSpecified {
            get {
                return this.dataDiagFieldSpecified;
            }
            set {
                this.dataDiagFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute("cdCID")]
        public string[] cdCID {
            // Returns the same array, so element changes made through it affect this annex.
            get {
                return this.cdCIDField;
            }
            set {
                this.cdCIDField = value;
            }
        }
        
        /// <remarks/>
        public st_estadTumor estadTumor {
            get {
                return this.estadTumorField;
            }
            set {
                this.estadTumorField = value;
            }
        }
        
        /// <remarks/>
        public st_cdFinalidade cdFinalidade {
            get {
                return this.cdFinalidadeField;
            }
            set {
                this.cdFinalidadeField = value;
            }
        }
        
        /// <remarks/>
        public st_cdEcog cdEcog {
            get {
                return this.cdEcogField;
            }
            set {
                this.cdEcogField = value;
            }
        }
        
        /// <remarks/>
        public st_tpQuimio tpQuimio {
            get {
                return this.tpQuimioField;
            }
            set {
                this.tpQuimioField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string numeroCiclos {
            get {
                return this.numeroCiclosField;
            }
            set {
                this.numeroCiclosField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string cicloAtual {
            get {
                return this.cicloAtualField;
            }
            set {
                this.cicloAtualField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string intervaloCiclos {
            get {
                return this.intervaloCiclosField;
            }
            set {
                this.intervaloCiclosField = value;
            }
        }
        
        /// <remarks/>
        public string dsCirurgia {
            get {
                return this.dsCirurgiaField;
            }
            set {
                this.dsCirurgiaField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dtCirurgia {
            get {
                return this.dtCirurgiaField;
            }
            set {
                this.dtCirurgiaField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dtCirurgiaSpecified {
            get {
                return this.dtCirurgiaFieldSpecified;
            }
            set {
                this.dtCirurgiaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string dsAreaIrrad {
            get {
                return this.dsAreaIrradField;
            }
            set {
                this.dsAreaIrradField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dtIrrad {
            get {
                return this.dtIrradField;
            }
            set {
                this.dtIrradField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dtIrradSpecified {
            get {
                return this.dtIrradFieldSpecified;
            }
            set {
                this.dtIrradFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public st_clMetastase clMetastase {
            get {
                return this.clMetastaseField;
            }
            set {
                this.clMetastaseField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool clMetastaseSpecified {
            get {
                return this.clMetastaseFieldSpecified;
            }
            set {
                this.clMetastaseFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public st_clNodulo clNodulo {
            get {
                return this.clNoduloField;
            }
            set {
                this.clNoduloField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool clNoduloSpecified {
            get {
                return this.clNoduloFieldSpecified;
            }
            set {
                this.clNoduloFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public st_clTumor clTumor {
            get {
                return this.clTumorField;
            }
            set {
                this.clTumorField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool clTumorSpecified {
            get {
                return this.clTumorFieldSpecified;
            }
            set {
                this.clTumorFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtDiasCicloAtual {
            get {
                return this.qtDiasCicloAtualField;
            }
            set {
                this.qtDiasCicloAtualField = value;
            }
        }
        
        /// <remarks/>
        public ct_identificacaoProfissionalSolic ProfissionalSolicitanteQuimio {
            get {
                return this.profissionalSolicitanteQuimioField;
            }
            set {
                this.profissionalSolicitanteQuimioField = value;
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V92_00")]
    public partial class ct_dadosAnexoRadio {
        
        /// <summary>
        /// Same name as the field in ct_dadosAnexoQuimio but a separate field in a separate class,
        /// so filling one annex does not fill the other.
        /// </summary>
        private string descricaoDiagCitHistField;
        
        /// <summary>
        /// Free text. Null omits it.
        /// </summary>
        private string informacoesRelevantesField;
        
        /// <summary>
        /// Free text. Null omits it.
        /// </summary>
        private string dsRadioField;
        
        /// <summary>
        /// Optional date gated by dataDiagFieldSpecified.
        /// </summary>
        private System.DateTime dataDiagField;
        
        /// <summary>
        /// Presence flag for dataDiag.
        /// </summary>
        private bool dataDiagFieldSpecified;
        
        /// <summary>
        /// Unwrapped repeated cdCID elements, one per array entry, with null writing none.
        /// </summary>
        private string[] cdCIDField;
        
        /// <summary>
        /// Always-written enum.
        /// </summary>
        private st_estadTumor estadTumorField;
        
        /// <summary>
        /// Always-written enum.
        /// </summary>
        private st_cdFinalidade cdFinalidadeField;
        
        /// <summary>
        /// Always-written enum.
        /// </summary>
        private st_cdEcog cdEcogField;
        
        /// <summary>
        /// Optional enum gated by cdDiagImgFieldSpecified. The chemotherapy annex has no
        /// counterpart to it.
        /// </summary>
        private st_cdDiagImg cdDiagImgField;
        
        /// <summary>
        /// Presence flag for cdDiagImg.
        /// </summary>
        private bool cdDiagImgFieldSpecified;
        
        /// <summary>
        /// Integer-typed element held as text. It and the three counts below are independent
        /// strings with no computed link between them.
        /// </summary>
        private string qtCamposField;
        
        /// <summary>
        /// Integer-typed element held as text.
        /// </summary>
        private string qtDoseDiaField;
        
        /// <summary>
        /// Integer-typed element held as text. It is not computed from qtDoseDia and
        /// qtDiasTratamento here.
        /// </summary>
        private string qtDoseTotalField;
        
        /// <summary>
        /// Integer-typed element held as text.
        /// </summary>
        private string qtDiasTratamentoField;
        
        /// <summary>
        /// Date with no Specified partner, so it is always written. If never assigned, it goes out
        /// as 0001-01-01.
        /// </summary>
        private System.DateTime dtPrevAdminField;
        
        /// <summary>
        /// Free text. Null omits it.
        /// </summary>
        private string dsCirurgiaField;
        
        /// <summary>
        /// Optional date gated by dtCirurgiaFieldSpecified.
        /// </summary>
        private System.DateTime dtCirurgiaField;
        
        /// <summary>
        /// Presence flag for dtCirurgia.
        /// </summary>
        private bool dtCirurgiaFieldSpecified;
        
        /// <summary>
        /// Free text. Null omits it.
        /// </summary>
        private string dsQuimioField;
        
        /// <summary>
        /// Optional date gated by dtQuimioFieldSpecified.
        /// </summary>
        private System.DateTime dtQuimioField;
        
        /// <summary>
        /// Presence flag for dtQuimio.
        /// </summary>
        private bool dtQuimioFieldSpecified;
        
        /// <summary>
        /// Exposed through a property named with an upper-case P, so the element is
        /// ProfissionalSolicitanteRadio. It is written last in this annex.
        /// </summary>
        private ct_identificacaoProfissionalSolic profissionalSolicitanteRadioField;
        
        /// <remarks/>
        public string descricaoDiagCitHist {
            get {
                return this.descricaoDiagCitHistField;
            }
            set {
                this.descricaoDiagCitHistField = value;
            }
        }
        
        /// <remarks/>
        public string informacoesRelevantes {
            get {
                return this.informacoesRelevantesField;
            }
            set {
                this.informacoesRelevantesField = value;
            }
        }
        
        /// <remarks/>
        public string dsRadio {
            get {
                return this.dsRadioField;
            }
            set {
                this.dsRadioField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataDiag {
            get {
                return this.dataDiagField;
            }
            set {
                this.dataDiagField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataDiagSpecified {
            get {
                return this.dataDiagFieldSpecified;
            }
            set {
                this.dataDiagFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute("cdCID")]
        public string[] cdCID {
            // Returns the stored array instance, not a copy.
            get {
                return this.cdCIDField;
            }
            set {
                this.cdCIDField = value;
            }
        }
        
        /// <remarks/>
        public st_estadTumor estadTumor {
            get {
                return this.estadTumorField;
            }
            set {
                this.estadTumorField = value;
            }
        }
        
        /// <remarks/>
        public st_cdFinalidade cdFinalidade {
            get {
                return this.cdFinalidadeField;
            }
            set {
                this.cdFinalidadeField = value;
            }
        }
        
        /// <remarks/>
        public st_cdEcog cdEcog {
            get {
                return this.cdEcogField;
            }
            set {
                this.cdEcogField = value;
            }
        }
        
        /// <remarks/>
        public st_cdDiagImg cdDiagImg {
            get {
                return this.cdDiagImgField;
            }
            set {
                this.cdDiagImgField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cdDiagImgSpecified {
            get {
                return this.cdDiagImgFieldSpecified;
            }
            set {
                this.cdDiagImgFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtCampos {
            get {
                return this.qtCamposField;
            }
            set {
                this.qtCamposField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtDoseDia {
            get {
                return this.qtDoseDiaField;
            }
            set {
                this.qtDoseDiaField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtDoseTotal {
            get {
                return this.qtDoseTotalField;
            }
            set {
                this.qtDoseTotalField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string qtDiasTratamento {
            get {
                return this.qtDiasTratamentoField;
            }
            set {
                this.qtDiasTratamentoField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dtPrevAdmin {
            // Holds DateTime's default when the document omitted the element, since there is no
            // flag to report absence.
            get {
                return this.dtPrevAdminField;
            }
            set {
                this.dtPrevAdminField = value;
            }
        }
        
        /// <remarks/>
        public string dsCirurgia {
            get {
                return this.dsCirurgiaField;
            }
            set {
                this.dsCirurgiaField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dtCirurgia {
            get {
                return this.dtCirurgiaField;
            }
            set {
                this.dtCirurgiaField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dtCirurgiaSpecified {
            get {
                return this.dtCirurgiaFieldSpecified;
            }
            set {
                this.dtCirurgiaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string dsQuimio {
            get {
                return this.dsQuimioField;
            }
            set {
                this.dsQuimioField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dtQuimio {
            get {
                return this.dtQuimioField;
            }
            set {
                this.dtQuimioField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dtQuimioSpecified {
            get {
                return this.dtQuimioFieldSpecified;
            }
            set {
                this.dtQuimioFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public ct_identificacaoProfissionalSolic ProfissionalSolicitanteRadio {
            get {
                return this.profissionalSolicitanteRadioField;
            }
            set {
                this.profissionalSolicitanteRadioField = value;
            }
        }
    }
}
