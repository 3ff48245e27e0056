/*
 * Extends TableListMgt's name-to-SQL indexer with four lookup lists for purchasers, payment terms,
 * ship-via methods and units of measure. Any other list name is left to the base class.
 */
using System;
using MELDADEX.POP.Common;
using MELDADEX.RMSPOP.DB;

namespace MELDADEX.POP.DB
{
    public class TableListMgtApp : TableListMgt
    {
        public TableListMgtApp(SessionApp session):
            base(session)
        {
        }
        /// <summary>
        /// Matching ignores case because the name is lower-cased first, so "PayTerm" and "PAYTERM"
        /// both select the POA_PayTerm query. Each query returns ID, Code and Name of rows with
        /// Inactive = 0, ordered by Name. A null index throws on ToLower before any lookup.
        /// </summary>
        public override string this[String index]
        {
            get
            {
                string SQL;
                switch (index.ToLower())
                {
                    case "purchaser":
                        SQL = "SELECT ID, Code, Name FROM POA_Purchaser WHERE (Inactive = 0) ORDER BY Name ";
                        break;
                    case "payterm":
                        SQL = "SELECT ID, Code, Name FROM POA_PayTerm WHERE (Inactive = 0) ORDER BY Name ";
                        break;
                    case "shipvia":
                        SQL = "SELECT ID, Code, Name FROM POA_ShipVia WHERE (Inactive = 0) ORDER BY Name ";
                        break;
                    case "itemuom":
                        SQL = "SELECT ID, Code, Name FROM POA_UOM WHERE (Inactive = 0) ORDER BY Name ";
                        break;
                    default:
                        SQL = base[index];
                        break;
                }
                return SQL;
            }
        }
    }
}
