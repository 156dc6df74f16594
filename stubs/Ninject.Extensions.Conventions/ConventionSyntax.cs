// Stand-in for Ninject.Extensions.Conventions (not served): FromAssembliesInPath(path)
// .SelectAllClasses().InheritedFrom(type).BindSingleInterface(), binding each selected class to
// its interface when it has exactly one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Ninject.Extensions.Conventions
{
    public static class ExtensionsForIKernel
    {
        public static void Bind(this IKernel kernel, Action<IFromSyntax> configure)
        {
            var syntax = new ConventionSyntax();
            configure(syntax);
            foreach (var classe in syntax.Selecionadas)
            {
                var interfaces = classe.GetInterfaces();
                if (interfaces.Length == 1)
                    kernel.Bind(interfaces[0]).To(classe);
            }
        }
    }

    public interface IFromSyntax
    {
        ISelectSyntax FromAssembliesInPath(string path);
    }

    public interface ISelectSyntax
    {
        IJoinFilterWhereExcludeIncludeBindSyntax SelectAllClasses();
    }

    public interface IJoinFilterWhereExcludeIncludeBindSyntax
    {
        IJoinFilterWhereExcludeIncludeBindSyntax InheritedFrom(Type type);
        void BindSingleInterface();
    }

    internal class ConventionSyntax : IFromSyntax, ISelectSyntax, IJoinFilterWhereExcludeIncludeBindSyntax
    {
        private IEnumerable<Assembly> _assemblies = Enumerable.Empty<Assembly>();
        private Func<Type, bool> _filtro = t => true;
        internal List<Type> Selecionadas = new List<Type>();

        public ISelectSyntax FromAssembliesInPath(string path)
        {
            _assemblies = Directory.GetFiles(path, "*.dll").Select(Carregar).Where(a => a != null).ToList();
            return this;
        }

        public IJoinFilterWhereExcludeIncludeBindSyntax SelectAllClasses()
        {
            _filtro = t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition;
            return this;
        }

        public IJoinFilterWhereExcludeIncludeBindSyntax InheritedFrom(Type type)
        {
            var anterior = _filtro;
            _filtro = t => anterior(t) && Herda(t, type);
            return this;
        }

        public void BindSingleInterface()
        {
            Selecionadas = _assemblies.SelectMany(Tipos).Where(_filtro).ToList();
        }

        private static bool Herda(Type t, Type type)
        {
            if (!type.IsGenericTypeDefinition) return type.IsAssignableFrom(t) && t != type;
            return t.GetInterfaces().Concat(Bases(t))
                .Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == type);
        }

        private static IEnumerable<Type> Bases(Type t)
        {
            for (var b = t.BaseType; b != null; b = b.BaseType) yield return b;
        }

        private static Assembly Carregar(string file)
        {
            try { return Assembly.LoadFrom(file); }
            catch (Exception) { return null; }
        }

        private static IEnumerable<Type> Tipos(Assembly assembly)
        {
            try { return assembly.GetExportedTypes(); }
            catch (Exception) { return Enumerable.Empty<Type>(); }
        }
    }
}
