using System.IO;

namespace Pelnerex.Dratarel.WsUtil
{
    public static class LogWs
    {
        /// <summary>
        /// Acrescenta o texto ao arquivo path + fileName, criando a pasta se faltar.
        /// </summary>
        public static void GeraLogWebService(string path, string fileName, string text)
        {
            path = path.Replace('\\', Path.DirectorySeparatorChar);
            Directory.CreateDirectory(path);
            File.AppendAllText(Path.Combine(path, fileName), text);
        }
    }
}
