using System;
using System.IO;
using System.Reflection;

namespace ELNOVAN.UI.Shell.Extensions
{
    public static class AssemblyExtensions
    {
        /// <summary>
        /// The build time of the assembly: the last write time of its file.
        /// </summary>
        public static DateTime GetDate(this Assembly assembly)
        {
            return File.GetLastWriteTime(assembly.Location);
        }
    }
}
