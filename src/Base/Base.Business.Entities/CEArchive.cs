/*
 * Snapshots one entity for archiving: its class name, its key value, the TransactionID it had, a
 * comment, and the entity itself serialized to XML. The snapshot constructor fills all of these
 * from the live item. CDAArchive stores the snapshot in the table Archive, and CSArchive finds it
 * again by class name and key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Xml.Serialization;

using Welravia.Library.Entities;

namespace Base.Business.Entities
{
    [Serializable]
    public class CEArchive : CEntityBase
    {
        [Key]
        public int ArchiveID { get; set; }
        public string EntityName { get; set; }
        public int EntityID { get; set; }
        public int EntityTransactionID { get; set; }
        public string Comment { get; set; }
        public string Data { get; set; }

        public CEArchive() { }

        public CEArchive(CEntityBase item, int transactionID, string comment)
        {
            EntityName = item.GetType().Name;
            // Unboxed straight to int, so this works only for entities whose key property is an
            // int.
            EntityID = (int)KeyOf(item.GetType()).GetValue(item);
            EntityTransactionID = transactionID;
            Comment = comment;
            var data = new StringWriter();
            new XmlSerializer(item.GetType()).Serialize(data, item);
            Data = data.ToString();
        }
    }

    [Serializable]
    public class CEArchives : List<CEArchive> { }

    public enum enColArchive { NONE, ArchiveID, EntityName, EntityID, EntityTransactionID, Comment, Data }
}
