/*
 * Plain field-only records that carry one invoice header, its account lines and its tax lines.
 * doFinanceApp copies each field into the matching parameter of an insert command, and each
 * record's ID goes into the ID column of its own table.
 */
namespace MELDADEX.POP.DB
{
    using System;

    public class recFinInvoice
    {
        public int ID;
        public int Status;
        public int DocType;
        public DateTime DocDate;
        public string Number;
        public string Reference;
        public string Description;
        public string SupplierNo;
        public string SupplierInvNo;
        public DateTime SupplierInvDate;
        public decimal PurchaseAmount;
        public decimal DiscountAmount;
        public decimal FreightAmount;
        public decimal TaxAmount;
        public string PayTermCode;
        public string CurrencyCode;
        /// <summary>
        /// Kept as double because doFinanceApp sends it as SqlDbType.Float, while the amounts go as
        /// Decimal or Money.
        /// </summary>
        public double ExchangeRate;
        public decimal SupplierAmount;
    }

    /// <summary>
    /// One account line, and doFinanceApp sends both amounts as SqlDbType.Money.
    /// </summary>
    public class recFinInvoiceDetail
    {
        public int ID;
        public int DetailID;
        public int AccountType;
        public string AccountNo;
        public decimal DebitAmount;
        public decimal CreditAmount;
    }

    public class recFinInvoiceTax
    {
        public int ID;
        public int TaxID;
        public string Code;
        public decimal TaxAmount;
        public decimal TaxBaseAmt;
    }


}
