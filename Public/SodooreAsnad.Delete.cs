using System;
using System.Collections;

namespace Public
{
    /// <summary>Removing a document's voucher, found by its kind (type) and document key (sourcePK).</summary>
    public partial class SodooreAsnad
    {
        const string DocLines = "select headerPK from shBody where sourcePK = @pk and type = @type and fpCode = @fp";

        /// <summary>Deletes the document's voucher lines of this kind, and each header left without lines.</summary>
        public static void Delete(long pk, int type, long fpCode)
        {
            Execute("delete from shHeader where pk in (" + DocLines + ") and not exists (select 1 from shBody b where b.headerPK = shHeader.pk and not (b.sourcePK = @pk and b.type = @type));" +
                "delete from shBody where sourcePK = @pk and type = @type and fpCode = @fp", "@pk", pk, "@type", type, "@fp", fpCode);
        }

        public static void DeleteWithSomeType(long pk, ArrayList types, long fpCode)
        {
            foreach (object type in types)
                Delete(pk, Convert.ToInt32(type), fpCode);
        }

        /// <summary>Clears the shenavar (floating tags) of the document's voucher of this kind, header and lines.</summary>
        public static void DeleteShenavar(long pk, int type, long fpCode)
        {
            Execute("update shHeader set shenavar = '' where pk in (" + DocLines + ");" +
                "update shBody set shenavar = '' where sourcePK = @pk and type = @type and fpCode = @fp", "@pk", pk, "@type", type, "@fp", fpCode);
        }

        /// <summary>Clears the shenavar of one voucher line (shBody pk) of a hand-made voucher.</summary>
        public static void DeleteShenavarHesabdari(long bodyPK, int type, long fpCode)
        {
            Execute("update shBody set shenavar = '' where pk = @pk and type = @type and fpCode = @fp", "@pk", bodyPK, "@type", type, "@fp", fpCode);
        }
    }
}
