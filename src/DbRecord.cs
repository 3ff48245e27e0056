/*
 * Reads purchasing data from SQL Server tables into record objects passed in or created here. The
 * two Fill methods copy one row onto an existing item or supplier record. The Get methods for
 * charges, pay terms, ship-via entries and purchasers build a WHERE clause from a numeric Mode,
 * then read the first matching row. Each method runs on the caller's SqlConnection when one is
 * given, and otherwise on the session's connection string. If nothing matches, the record's fields
 * are left unset.
 */
using MELDADEX.RMSPOP.Common;
using MELDADEX.RMSPOP.DB;
using MELDADEX.POP.Common;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;


namespace MELDADEX.POP.DB
{
	public class DbRecord
	{
		/// <summary>
		/// Only its ConnectionString is used, as the fallback when a method gets a null connection.
		/// </summary>
		private SessionApp session;

		/// <summary>
		/// Appended to a key so that LIKE matches any code starting with that key.
		/// </summary>
		private const string Wildcard = "%";

		private const string ItemPurchSql = "SELECT ChildReorder, UnitOfMeasure, PurchaseUOM, PurchUOMID1, PurchUOMID2, PurchUOMID3, PurchQtyUOM1, PurchQtyUOM2, PurchQtyUOM3, TaxGroupID FROM POA_Item WHERE ID = @ID ";

		private const string SupplierPurchSql = "SELECT GroupID, TaxGroupID, PurchaserID, ShipViaID, PayTermID, MinOrderValue, Inactive FROM POA_Supplier WHERE ID = @ID ";
		
		/// <summary>
		/// These four lookup queries have no WHERE clause, because each Get method adds one through
		/// string.Format.
		/// </summary>
		private const string ChargeSql = "SELECT ID, Code, Description, Inactive, TaxGroupID FROM POA_Charge";

		private const string PurchaserSql = "SELECT ID, Code, Name FROM POA_Purchaser";

		private const string PayTermSql = "SELECT ID, Code, Name FROM POA_PayTerm";

		private const string ShipViaSql = "SELECT ID, Code, Name FROM POA_ShipVia";

		internal DbRecord(SessionApp session)
		{
			this.session = session;
		}

		/// <summary>
		/// Copies purchasing columns onto rItem, matched on rItem.ID. If there is no row, rItem is
		/// left unchanged. The three UOM IDs and quantities fill indexes 0 to 2 of the item's
		/// arrays.
		/// </summary>
		public void FillItemPurch(recItemPO rItem, SqlConnection conn)
		{
			SqlDataReader sqlDataReader;
			int taxGroupID;
			SqlParameter sqlParameter = new SqlParameter("@ID", rItem.ID);
			if (conn == null)
			{
				sqlDataReader = SqlHelper.ExecuteReader(this.session.ConnectionString, CommandType.Text, ItemPurchSql, new SqlParameter[] { sqlParameter });
			}
			else
			{
				sqlDataReader = SqlHelper.ExecuteReader(conn, CommandType.Text, ItemPurchSql, new SqlParameter[] { sqlParameter });
			}
			if (sqlDataReader.Read())
			{
				rItem.ChildReorder = (ItemChildReorder)sqlDataReader.GetInt32(0);
				rItem.UnitOfMeasure = sqlDataReader.GetInt32(1);
				rItem.PurchaseUOM = sqlDataReader.GetInt32(2);
				rItem.PurchUOMID[0] = sqlDataReader.GetInt32(3);
				rItem.PurchUOMID[1] = sqlDataReader.GetInt32(4);
				rItem.PurchUOMID[2] = sqlDataReader.GetInt32(5);
				rItem.PurchUOMQty[0] = sqlDataReader.GetDouble(6);
				rItem.PurchUOMQty[1] = sqlDataReader.GetDouble(7);
				rItem.PurchUOMQty[2] = sqlDataReader.GetDouble(8);
				// A TaxGroupID of -1 keeps the TaxID rItem already has. Any other value replaces
				// it.
				taxGroupID = sqlDataReader.GetInt32(9);
				if (taxGroupID != -1)
				{
					rItem.TaxID = taxGroupID;
				}
			}
			// Only the first row is read, since ID selects a single record.
			sqlDataReader.Close();
		}

		/// <summary>
		/// Copies the supplier's purchasing defaults onto rSupplier, matched on its ID. If there is
		/// no row, rSupplier is left unchanged.
		/// </summary>
		public void FillSupplierPurch(recSupplierPO rSupplier, SqlConnection conn)
		{
			SqlDataReader sqlDataReader;
			SqlParameter sqlParameter = new SqlParameter("@ID", rSupplier.ID);
			if (conn == null)
			{
				sqlDataReader = SqlHelper.ExecuteReader(this.session.ConnectionString, CommandType.Text, SupplierPurchSql, new SqlParameter[] { sqlParameter });
			}
			else
			{
				sqlDataReader = SqlHelper.ExecuteReader(conn, CommandType.Text, SupplierPurchSql, new SqlParameter[] { sqlParameter });
			}
			if (sqlDataReader.Read())
			{
				rSupplier.GroupID = sqlDataReader.GetInt32(0);
				// TaxExempt comes from the TaxGroupID column: any non-zero group sets it to true,
				// and 0 sets it to false.
				rSupplier.TaxExempt = sqlDataReader.GetInt32(1) != 0;
				rSupplier.PurchaserID = sqlDataReader.GetInt32(2);
				rSupplier.ShipViaID = sqlDataReader.GetInt32(3);
				rSupplier.PayTermID = sqlDataReader.GetInt32(4);
				rSupplier.MinOrderValue = sqlDataReader.GetDecimal(5);
				rSupplier.Inactive = sqlDataReader.GetBoolean(6);
			}
			sqlDataReader.Close();
		}

		/// <summary>
		/// Mode picks the match. Modes 1 and 2 match Code exactly. Mode 3 matches codes that begin
		/// with Key. Any other mode matches the numeric ID. When Inactive is false, inactive rows
		/// are filtered out.
		/// </summary>
		public recCharge GetCharge(object Key, int Mode, bool Inactive, SqlConnection conn)
		{
			recCharge charge = new recCharge();
			SqlDataReader sqlDataReader;
			SqlParameter sqlParameter;
			string where;
			switch (Mode)
			{
				case 1:
				case 2:
				{
					sqlParameter = new SqlParameter("@ID", Key);
					where = "Code = @ID";
					break;
				}
				case 3:
				{
					// Key is concatenated with "%". For example, Key "FRT" becomes "FRT%" and
					// matches "FRT" and "FRT01".
					sqlParameter = new SqlParameter("@ID", string.Concat(Key, Wildcard));
					where = "Code LIKE @ID";
					break;
				}
				default:
				{
					sqlParameter = new SqlParameter("@ID", Key);
					where = "ID = @ID";
					break;
				}
			}
			// Only the fixed WHERE text is formatted into the SQL. Key always travels as the @ID
			// parameter. For example, Inactive false and mode 1 produce "... WHERE Code = @ID AND
			// (Inactive = 0)".
			string sql = string.Format((Inactive ? "{0} WHERE {1}" : "{0} WHERE {1} AND (Inactive = 0)"), ChargeSql, where);
			if (conn == null)
			{
				sqlDataReader = SqlHelper.ExecuteReader(this.session.ConnectionString, CommandType.Text, sql, new SqlParameter[] { sqlParameter });
			}
			else
			{
				sqlDataReader = SqlHelper.ExecuteReader(conn, CommandType.Text, sql, new SqlParameter[] { sqlParameter });
			}
			// With a LIKE match several rows can qualify. Only the first one the server returns is
			// kept, because the query has no ORDER BY.
			if (sqlDataReader.Read())
			{
				charge.ID = sqlDataReader.GetInt32(0);
				charge.Code = sqlDataReader.GetString(1);
				charge.Name = sqlDataReader.GetString(2);
				charge.Inactive = sqlDataReader.GetBoolean(3);
				charge.TaxID = sqlDataReader.GetInt32(4);
			}
			sqlDataReader.Close();
			// A zero ID counts as no match. Mode 2 then retries once as a prefix search. Mode 3
			// never recurses, so this can happen at most once.
			if (charge.ID == 0 && Mode == 2)
			{
				return this.GetCharge(Key, 3, Inactive, conn);
			}
			return charge;
		}

		/// <summary>
		/// Returns the SupplierID of every SupplierList row for the item, but only when that item's
		/// SupplierID equals SupplierID. Otherwise the subquery yields NULL, no row matches, and
		/// the array is empty.
		/// </summary>
		public int[] GetSecSuppForSelectedSupplier(int ItemID, int SupplierID, SqlConnection conn)
		{
			string sql = "SELECT SUPPLIERID FROM SUPPLIERLIST WHERE ItemID = (SELECT ID FROM Item WHERE SupplierID = @SupplierID AND ID = @ItemID)";
			// Unlike the other methods, this one has no fallback to the session connection string,
			// so conn must be supplied.
			SqlCommand sqlCommand = new SqlCommand(sql, conn);
			sqlCommand.Parameters.Add(new SqlParameter("@ItemID", ItemID));
			sqlCommand.Parameters.Add(new SqlParameter("@SupplierID", SupplierID));
			SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sqlCommand);
			DataTable dataTable = new DataTable();
			// SqlDataAdapter.Fill opens a closed connection itself and closes it again afterwards.
			sqlDataAdapter.Fill(dataTable);
			// The array is sized from the row count, so every slot gets filled in the loop.
			int[] supplierIDs = new int[dataTable.Rows.Count];
			int index = 0;
			foreach (DataRow row in dataTable.Rows)
			{
				supplierIDs[index++] = Convert.ToInt32(row["SUPPLIERID"]);
			}
			return supplierIDs;
		}

		/// <summary>
		/// Same Mode, Inactive and mode-2 prefix-fallback rules as GetCharge. Only ID, Code and
		/// Name are read.
		/// </summary>
		public recPayTerm GetPayTerm(object Key, int Mode, bool Inactive, SqlConnection conn)
		{
			recPayTerm payTerm = new recPayTerm();
			SqlDataReader sqlDataReader;
			SqlParameter sqlParameter;
			string where;
			switch (Mode)
			{
				case 1:
				case 2:
				{
					sqlParameter = new SqlParameter("@ID", Key);
					where = "Code = @ID";
					break;
				}
				case 3:
				{
					sqlParameter = new SqlParameter("@ID", string.Concat(Key, Wildcard));
					where = "Code LIKE @ID";
					break;
				}
				default:
				{
					sqlParameter = new SqlParameter("@ID", Key);
					where = "ID = @ID";
					break;
				}
			}
			string sql = string.Format((Inactive ? "{0} WHERE {1}" : "{0} WHERE {1} AND (Inactive = 0)"), PayTermSql, where);
			if (conn == null)
			{
				sqlDataReader = SqlHelper.ExecuteReader(this.session.ConnectionString, CommandType.Text, sql, new SqlParameter[] { sqlParameter });
			}
			else
			{
				sqlDataReader = SqlHelper.ExecuteReader(conn, CommandType.Text, sql, new SqlParameter[] { sqlParameter });
			}
			if (sqlDataReader.Read())
			{
				payTerm.ID = sqlDataReader.GetInt32(0);
				payTerm.Code = sqlDataReader.GetString(1);
				payTerm.Name = sqlDataReader.GetString(2);
			}
			sqlDataReader.Close();
			// A zero ID with mode 2 re-runs the query as a "Key%" prefix search.
			if (payTerm.ID == 0 && Mode == 2)
			{
				return this.GetPayTerm(Key, 3, Inactive, conn);
			}
			return payTerm;
		}

		/// <summary>
		/// Same lookup pattern as GetPayTerm, reading from the ship-via table.
		/// </summary>
		public recShipVia GetShipVia(object Key, int Mode, bool Inactive, SqlConnection conn)
		{
			recShipVia shipVia = new recShipVia();
			SqlDataReader sqlDataReader;
			SqlParameter sqlParameter;
			string where;
			switch (Mode)
			{
				case 1:
				case 2:
				{
					sqlParameter = new SqlParameter("@ID", Key);
					where = "Code = @ID";
					break;
				}
				case 3:
				{
					sqlParameter = new SqlParameter("@ID", string.Concat(Key, Wildcard));
					where = "Code LIKE @ID";
					break;
				}
				default:
				{
					sqlParameter = new SqlParameter("@ID", Key);
					where = "ID = @ID";
					break;
				}
			}
			string sql = string.Format((Inactive ? "{0} WHERE {1}" : "{0} WHERE {1} AND (Inactive = 0)"), ShipViaSql, where);
			if (conn == null)
			{
				sqlDataReader = SqlHelper.ExecuteReader(this.session.ConnectionString, CommandType.Text, sql, new SqlParameter[] { sqlParameter });
			}
			else
			{
				sqlDataReader = SqlHelper.ExecuteReader(conn, CommandType.Text, sql, new SqlParameter[] { sqlParameter });
			}
			if (sqlDataReader.Read())
			{
				shipVia.ID = sqlDataReader.GetInt32(0);
				shipVia.Code = sqlDataReader.GetString(1);
				shipVia.Name = sqlDataReader.GetString(2);
			}
			sqlDataReader.Close();
			// If there is no exact code match in mode 2, the method falls back once to a prefix
			// match.
			if (shipVia.ID == 0 && Mode == 2)
			{
				return this.GetShipVia(Key, 3, Inactive, conn);
			}
			return shipVia;
		}

		/// <summary>
		/// Returns the cost and ordering terms one supplier gives for one item. If no SupplierList
		/// row pairs them, a new, unfilled record is returned.
		/// </summary>
		public recSupplierItemPO GetSupplierItem(int ItemID, int SupplierID, SqlConnection conn)
		{
			SqlDataReader sqlDataReader;
			SqlParameter[] sqlParameterArray = new SqlParameter[] { new SqlParameter("@ItemID", ItemID), new SqlParameter("@SupplierID", SupplierID) };
			// The join to Supplier adds that supplier's CurrencyID, so the cost is returned
			// together with its currency.
			string sql = "SELECT SL.ID, SL.ItemID, SL.SupplierID, SL.Cost, SL.TaxRate, SL.ReorderNumber, SL.MasterPackQuantity, SL.MinimumOrder, Supplier.CurrencyID FROM SupplierList SL INNER JOIN Supplier ON SL.SupplierID = Supplier.ID WHERE (SL.ItemID = @ItemID) AND (SL.SupplierID = @SupplierID) ";
			if (conn == null)
			{
				sqlDataReader = SqlHelper.ExecuteReader(this.session.ConnectionString, CommandType.Text, sql, sqlParameterArray);
			}
			else
			{
				sqlDataReader = SqlHelper.ExecuteReader(conn, CommandType.Text, sql, sqlParameterArray);
			}
			// The record is created before reading, so a caller always gets an object back, even
			// when nothing matched.
			recSupplierItemPO supplierItem = new recSupplierItemPO();
			if (sqlDataReader.Read())
			{
				supplierItem.ID = sqlDataReader.GetInt32(0);
				supplierItem.ItemID = sqlDataReader.GetInt32(1);
				supplierItem.SupplierID = sqlDataReader.GetInt32(2);
				supplierItem.Cost = sqlDataReader.GetDecimal(3);
				supplierItem.TaxRate = sqlDataReader.GetDouble(4);
				supplierItem.ReorderNumber = sqlDataReader.GetString(5);
				supplierItem.MasterPackQuantity = sqlDataReader.GetInt32(6);
				supplierItem.MinimumOrder = sqlDataReader.GetDouble(7);
				supplierItem.CurrencyID = sqlDataReader.GetInt32(8);
			}
			sqlDataReader.Close();

			return supplierItem;
		}

		/// <summary>
		/// Same lookup pattern as GetPayTerm, reading from the purchaser table.
		/// </summary>
		public recPurchaser GetPurchaser(object Key, int Mode, bool Inactive, SqlConnection conn)
		{
			recPurchaser purchaser = new recPurchaser();
			SqlDataReader sqlDataReader;
			SqlParameter sqlParameter;
			string where;
			switch (Mode)
			{
				case 1:
				case 2:
				{
					sqlParameter = new SqlParameter("@ID", Key);
					where = "Code = @ID";
					break;
				}
				case 3:
				{
					sqlParameter = new SqlParameter("@ID", string.Concat(Key, Wildcard));
					where = "Code LIKE @ID";
					break;
				}
				default:
				{
					sqlParameter = new SqlParameter("@ID", Key);
					where = "ID = @ID";
					break;
				}
			}
			string sql = string.Format((Inactive ? "{0} WHERE {1}" : "{0} WHERE {1} AND (Inactive = 0)"), PurchaserSql, where);
			if (conn == null)
			{
				sqlDataReader = SqlHelper.ExecuteReader(this.session.ConnectionString, CommandType.Text, sql, new SqlParameter[] { sqlParameter });
			}
			else
			{
				sqlDataReader = SqlHelper.ExecuteReader(conn, CommandType.Text, sql, new SqlParameter[] { sqlParameter });
			}
			if (sqlDataReader.Read())
			{
				purchaser.ID = sqlDataReader.GetInt32(0);
				purchaser.Code = sqlDataReader.GetString(1);
				purchaser.Name = sqlDataReader.GetString(2);
			}
			sqlDataReader.Close();
			// As in the other lookups, a zero ID in mode 2 triggers a single retry with the
			// trailing wildcard.
			if (purchaser.ID == 0 && Mode == 2)
			{
				return this.GetPurchaser(Key, 3, Inactive, conn);
			}
			return purchaser;
		}
	}
}
