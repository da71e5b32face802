/*
 * Locates an MSBuild.exe under the Windows .NET Framework directories and fails with
 * FileNotFoundException when none exists. The search tries Framework64 first and falls back to
 * Framework. Within each, version folders are tried from newest to oldest, and the first one
 * containing the executable wins.
 */
using System;
using System.IO;

namespace X.CommLib.VisualStudioTools
{
    public class MsBuilder
    {
        public void Build(string projectPath, BuildParams pParams)
        {
            string msbuild = GetMsBuildFilePath();
           
            // A null result means no folder held MSBuild.exe, and the exception then carries a
            // null file name.
            if (string.IsNullOrEmpty(msbuild) || !File.Exists(msbuild))
            {
                throw new FileNotFoundException("编译程序不存在", msbuild);
            }
        }

        private string GetMsBuildFilePath()
        {
            // A missing windir variable throws NotSupportedException before any search.
            var windir = Environment.GetEnvironmentVariable("windir");

            if (string.IsNullOrEmpty(windir))
                throw new NotSupportedException("无法获取系统目录");

            var frameworkDirectoryPath = Path.Combine(windir, "Microsoft.NET");
            var frameworkDirectoryPath64 = Path.Combine(frameworkDirectoryPath, "Framework64");
            var frameworkDirectoryPath32 = Path.Combine(frameworkDirectoryPath, "Framework");

            string path = GetMsBuildFilePathFromDirectory(frameworkDirectoryPath64);

            if (string.IsNullOrEmpty(path))
            {
                path = GetMsBuildFilePathFromDirectory(frameworkDirectoryPath32);
            }
            return path;
        }

        private string GetMsBuildFilePathFromDirectory(string frameworkDirectory)
        {
            if (!Directory.Exists(frameworkDirectory))
            {
                return null;
            }

            // Only subfolders whose names start with v are considered. For example, v2.0.50727 and
            // v4.0.30319 are sorted so that v4.0.30319 is tried first.
            var versionDirs = Directory.GetDirectories(frameworkDirectory, "v*");
            Array.Sort(versionDirs, VerDirectoryComparison);
            foreach (var path in versionDirs)
            {
                var msBuildPath = Path.Combine(path, "MSBuild.exe");
                if (File.Exists(msBuildPath))
                {
                    return msBuildPath;
                }
            }
            return null;
        }

        /// <summary>
        /// 用于比较文件夹中数据的大小来获取MSBuild的路径，这样版本较高的可以放在前面
        /// </summary>
        private int VerDirectoryComparison(string path1, string path2)
        {
            var ver1 = ParsePathVersion(path1);
            var ver2 = ParsePathVersion(path2);
            // The arguments are compared in reverse order, so the sort is descending.
            return ver2.CompareTo(ver1);
        }

        /// <summary>
        /// 从MSBuild路径解析出它的版本
        /// </summary>
        private Version ParsePathVersion(string path)
        {
            // Takes the digits and dots after the first \v in the path, so
            // ...\Framework64\v4.0.30319 gives 4.0.30319. A folder name with no digits yields an
            // empty string, which the Version constructor rejects, and that makes the sort throw.
            var match = System.Text.RegularExpressions.Regex.Match(path, @"\\v(?<ver>[\d.]*)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            var ver = match.Groups["ver"].Value;
            return new Version(ver);
        }
    }

    // ReSharper disable once UnusedMember.Global
    // ReSharper disable once ClassNeverInstantiated.Global
    public class BuildParams
    {


    }
}
