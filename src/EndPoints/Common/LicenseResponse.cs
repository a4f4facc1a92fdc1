/*
 * Plain property classes that mirror the nested JSON of a license validation reply. A top-level
 * data object carries the license's id, attributes, related resources and self link, and a meta
 * object carries the validation outcome. None of the classes has logic or serializer attributes,
 * so filling them depends on a deserializer matching JSON keys to these lowercase property names.
 * Each relationship gets its own numbered pair of link and data types, even where the shapes are
 * identical.
 */
using System;

namespace EndPoints.Common
{
    public class LicenseResponse
    {
        /// <summary>
        /// Holds the license record itself; the validation verdict is kept separately in meta.
        /// </summary>
        public Data data { get; set; }
        public Meta1 meta { get; set; }
    }

    public class Data
    {
        public string id { get; set; }
        public string type { get; set; }
        public Attributes attributes { get; set; }
        public Relationships relationships { get; set; }
        public Links9 links { get; set; }
    }

    public class Attributes
    {
        public string name { get; set; }
        public string key { get; set; }
        /// <summary>
        /// The DateTime properties are non-nullable, so if a value is never filled in they keep
        /// default(DateTime), which is DateTime.MinValue, not null.
        /// </summary>
        public DateTime expiry { get; set; }
        public string status { get; set; }
        public int uses { get; set; }
        public bool suspended { get; set; }
        /// <summary>
        /// Properties typed object accept whatever value the deserializer produces, including null,
        /// without committing to a shape.
        /// </summary>
        public object scheme { get; set; }
        public bool encrypted { get; set; }
        public bool strict { get; set; }
        public bool floating { get; set; }
        /// <summary>
        /// The underscore is needed because protected is a C# keyword, and a serializer matching by
        /// exact name will not pair this property with a key spelled protected.
        /// </summary>
        public bool _protected { get; set; }
        public object version { get; set; }
        /// <summary>
        /// maxMachines is an int while the other limits are object, so if it is not filled in it
        /// stays 0 rather than null.
        /// </summary>
        public int maxMachines { get; set; }
        public object maxProcesses { get; set; }
        public object maxCores { get; set; }
        public object maxUses { get; set; }
        public bool requireHeartbeat { get; set; }
        public bool requireCheckIn { get; set; }
        public DateTime lastValidated { get; set; }
        public object lastCheckIn { get; set; }
        public object nextCheckIn { get; set; }
        public object lastCheckOut { get; set; }
        public Metadata metadata { get; set; }
        public DateTime created { get; set; }
        public DateTime updated { get; set; }
    }

    public class Metadata
    {
        public string owner { get; set; }
        public string company { get; set; }
        public int maxLicenses { get; set; }
    }

    public class Relationships
    {
        public Account account { get; set; }
        /// <summary>
        /// This property's type is the Environment class declared in this namespace, not
        /// System.Environment.
        /// </summary>
        public Environment environment { get; set; }
        public Product product { get; set; }
        public Policy policy { get; set; }
        public Group group { get; set; }
        public User user { get; set; }
        public Machines machines { get; set; }
        public Tokens tokens { get; set; }
        public Entitlements entitlements { get; set; }
    }

    public class Account
    {
        public Links links { get; set; }
        public Data1 data { get; set; }
    }

    public class Links
    {
        public string related { get; set; }
    }

    public class Data1
    {
        public string type { get; set; }
        public string id { get; set; }
    }


    /// <summary>
    /// Inside namespace EndPoints.Common this name hides System.Environment, so code here that
    /// needs the system class must name it fully.
    /// </summary>
    public class Environment
    {
        public Links1 links { get; set; }
        public object data { get; set; }
    }

    public class Links1
    {
        public object related { get; set; }
    }

    public class Product
    {
        public Links2 links { get; set; }
        public Data2 data { get; set; }
    }

    public class Links2
    {
        public string related { get; set; }
    }

    public class Data2
    {
        public string type { get; set; }
        public string id { get; set; }
    }

    public class Policy
    {
        public Links3 links { get; set; }
        public Data3 data { get; set; }
    }

    public class Links3
    {
        public string related { get; set; }
    }

    public class Data3
    {
        public string type { get; set; }
        public string id { get; set; }
    }

    public class Group
    {
        public Links4 links { get; set; }
        public Data4 data { get; set; }
    }

    public class Links4
    {
        public string related { get; set; }
    }

    public class Data4
    {
        public string type { get; set; }
        public string id { get; set; }
    }

    public class User
    {
        public Links5 links { get; set; }
        public object data { get; set; }
    }

    public class Links5
    {
        public string related { get; set; }
    }

    public class Machines
    {
        public Links6 links { get; set; }
        /// <summary>
        /// Unlike the other relationships, machines carries a meta block with counts instead of a
        /// data reference.
        /// </summary>
        public Meta meta { get; set; }
    }

    public class Links6
    {
        public string related { get; set; }
    }

    public class Meta
    {
        public int cores { get; set; }
        public int count { get; set; }
    }

    public class Tokens
    {
        public Links7 links { get; set; }
    }

    public class Links7
    {
        public string related { get; set; }
    }

    public class Entitlements
    {
        public Links8 links { get; set; }
    }

    public class Links8
    {
        public string related { get; set; }
    }

    public class Links9
    {
        public string self { get; set; }
    }

    /// <summary>
    /// Holds the validation result: valid is the pass/fail flag, detail and code describe the
    /// outcome, and scope holds a fingerprint; a valid value that is never filled in reads as
    /// false.
    /// </summary>
    public class Meta1
    {
        public DateTime ts { get; set; }
        public bool valid { get; set; }
        public string detail { get; set; }
        public string code { get; set; }
        public Scope scope { get; set; }
    }

    public class Scope
    {
        public string fingerprint { get; set; }
    }
}
