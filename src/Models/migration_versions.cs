/*
 * Entity with a version string and its execution time; it has no id property.
 */
using System;

namespace TorvoTro.Models
{
    public class migration_versions
    {
        public string version { get; set; }
        public System.DateTime executed_at { get; set; }
    }
}
