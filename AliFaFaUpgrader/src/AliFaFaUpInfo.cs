/*
 * Plain data holder for a file name, two Version values and a text note, with no logic.
 */
using System;

namespace AliFaFaUpgrader
{
    public class AliFaFaUpInfo
    {
        public string FileName { get; set; }
        public System.Version CurVer { get; set; }
        public System.Version Ver { get; set; }
        public string Memo { get; set; }
    }
}
