/*
 * Maps the progress table, keyed by a required string Identifier with a required Data string. It
 * also defines ___Data, an XML-serializable Identifier and IsDone pair whose XML type name is
 * Data.
 */
using System;
using SQLite;
using System.Xml.Serialization;
namespace EoWCompanion.Core.Model.Migration
{
    [Table("progress")]
    public class ___Progress
    {
        [Column("id")]
        [PrimaryKey, NotNull]
        public string Identifier { get; set; }

        [Column("data")]
        [NotNull]
        public string Data { get; set; }
    }

    [Serializable]
    [XmlType("Data")]
    public class ___Data
    {
        public string Identifier { get; set; }

        public bool IsDone { get; set; }

    }
}
