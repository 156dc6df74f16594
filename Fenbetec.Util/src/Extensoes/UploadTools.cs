using System.Collections.Generic;
using System.Web;

namespace Fenbetec.Util.Extensoes
{
    public static class UploadTools
    {
        /// <summary>
        /// Every posted file, in the order posted, several under one field name included.
        /// </summary>
        public static IEnumerable<HttpPostedFile> UploadFiles(this HttpFileCollection arquivos)
        {
            for (var i = 0; i < arquivos.Count; i++)
            {
                yield return arquivos[i];
            }
        }
    }
}
