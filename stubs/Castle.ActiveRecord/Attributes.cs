// Replaces Castle ActiveRecord (no registry serves it): the mapping attributes that src/ writes.
using System;

namespace Castle.ActiveRecord
{
    public enum PrimaryKeyType { Native, Identity, Assigned }

    public enum CascadeEnum { None }

    public enum NotFoundBehaviour { Ignore }

    /// <summary>Marks a class as stored in the table.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ActiveRecordAttribute : Attribute
    {
        public ActiveRecordAttribute(string table) { Table = table; }
        public string Table { get; set; }
    }

    /// <summary>The identifier and how the database or the caller gives it.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : Attribute
    {
        public PrimaryKeyAttribute(PrimaryKeyType generator) { Generator = generator; }
        public PrimaryKeyType Generator { get; set; }
    }

    /// <summary>A column of the member's name.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyAttribute : Attribute
    {
        public bool Insert { get; set; } = true;
        public bool Update { get; set; } = true;
        public bool Unique { get; set; }
    }

    /// <summary>A many-to-one reference through a column.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class BelongsToAttribute : Attribute
    {
        public BelongsToAttribute() { }
        public BelongsToAttribute(string column) { Column = column; }
        public string Column { get; set; }
        public bool Insert { get; set; } = true;
        public bool Update { get; set; } = true;
        public CascadeEnum Cascade { get; set; }
        public NotFoundBehaviour NotFoundBehaviour { get; set; }
    }
}
