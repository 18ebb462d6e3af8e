/*
 * Tags a converter class with the database versions it converts from and to; System.Version parses
 * the strings, so malformed ones throw when the attribute is built.
 */
using System;

namespace CommonClasses
{
    [AttributeUsage(AttributeTargets.Class)]
    public class DBConverterAttribute : Attribute
    {
        public Version VersionFrom { get; private set; }
        public Version VersionTo { get; private set;}

        public DBConverterAttribute(string _versionFrom, string _versionTo)
        {
            VersionFrom = new Version(_versionFrom);
            VersionTo = new Version(_versionTo);
        }
    }
}
