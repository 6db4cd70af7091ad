// Stand-in for the client's company-database API (namespace SAPbobsCOM): the company service with the
// company's settings (OADM), the report-layouts service (RDOC) and the blobs it stores. Unlike the
// business objects, the services throw when they fail.
using System;
using System.Collections.Generic;

namespace SAPbobsCOM
{
    public enum BoDateTemplate { dt_DDMMYY, dt_DDMMCCYY, dt_MMDDYY, dt_MMDDCCYY, dt_CCYYMMDD, dt_DDMonthYYYY }

    public enum BoTimeTemplate { tt_24H, tt_12H }

    public enum ServiceTypes { ReportLayoutsService }

    public enum CompanyServiceDataInterfaces { csdiBlobParams, csdiBlob }

    public enum ReportLayoutsServiceDataInterfaces { rlsdiReportLayout, rlsdiReportLayoutParams }

    public enum ReportLayoutCategoryEnum { rlcCrystal }

    public class CompanyService
    {
        private Company callaza_i_sboCompany;

        internal CompanyService(Company callaza_a_sboCompany)
        {
            callaza_i_sboCompany = callaza_a_sboCompany;
        }

        public AdminInfo GetAdminInfo()
        {
            return new AdminInfo(CALLAZA_m_Settings());
        }

        public CompanyInfo GetCompanyInfo()
        {
            return new CompanyInfo(CALLAZA_m_Settings());
        }

        /// <summary>
        /// The serviceCode is ignored and a ReportLayoutsService comes back for any value, unlike
        /// the DI API, whose GetBusinessService returns the service that the code names.
        /// </summary>
        public object GetBusinessService(ServiceTypes serviceCode)
        {
            return new ReportLayoutsService(callaza_i_sboCompany);
        }

        public object GetDataInterface(CompanyServiceDataInterfaces interfaceCode)
        {
            if (interfaceCode == CompanyServiceDataInterfaces.csdiBlob)
                return new Blob();
            return new BlobParams();
        }

        /// <summary>
        /// Writes the Base64 content, decoded, into the field of the row that the key segments name.
        /// </summary>
        public void SetBlob(BlobParams pIBlobParams, Blob pIBlob)
        {
            List<object> callaza_l_lstValues = new List<object> { Convert.FromBase64String(pIBlob.Content) };
            List<string> callaza_l_lstWhere = new List<string>();
            foreach (BlobTableKeySegment callaza_l_segment in pIBlobParams.BlobTableKeySegments.callaza_i_lstSegments)
            {
                callaza_l_lstValues.Add(callaza_l_segment.Value);
                callaza_l_lstWhere.Add(CALLAZA_Row.CALLAZA_m_Quote(callaza_l_segment.Name) + " = $" + callaza_l_lstValues.Count);
            }
            string callaza_l_sSql = "UPDATE " + CALLAZA_Row.CALLAZA_m_Quote(pIBlobParams.Table) + " SET " + CALLAZA_Row.CALLAZA_m_Quote(pIBlobParams.Field)
                + " = $1 WHERE " + string.Join(" AND ", callaza_l_lstWhere);
            if (callaza_i_sboCompany.CALLAZA_m_Atomic(() => callaza_i_sboCompany.CALLAZA_m_Execute(callaza_l_sSql, callaza_l_lstValues.ToArray())) == 0)
                throw new InvalidOperationException("No matching record in " + pIBlobParams.Table);
        }

        private CALLAZA_Row CALLAZA_m_Settings()
        {
            CALLAZA_Row callaza_l_row = new CALLAZA_Row(callaza_i_sboCompany, "OADM");
            callaza_l_row.CALLAZA_m_Load();
            return callaza_l_row;
        }
    }

    /// <summary>
    /// The company's settings, as stored in OADM.
    /// </summary>
    public class AdminInfo
    {
        private CALLAZA_Row callaza_i_row;

        internal AdminInfo(CALLAZA_Row callaza_a_row)
        {
            callaza_i_row = callaza_a_row;
        }

        public string ThousandsSeparator { get { return callaza_i_row.CALLAZA_m_S("ThousandsSeparator"); } }
        public string DecimalSeparator { get { return callaza_i_row.CALLAZA_m_S("DecimalSeparator"); } }
        public string DateSeparator { get { return callaza_i_row.CALLAZA_m_S("DateSeparator"); } }
        public BoDateTemplate DateTemplate { get { return (BoDateTemplate)callaza_i_row.CALLAZA_m_I("DateTemplate"); } }
        public BoTimeTemplate TimeTemplate { get { return (BoTimeTemplate)callaza_i_row.CALLAZA_m_I("TimeTemplate"); } }
        public string LocalCurrency { get { return callaza_i_row.CALLAZA_m_S("LocalCurrency"); } }
        public string SystemCurrency { get { return callaza_i_row.CALLAZA_m_S("SystemCurrency"); } }
        public BoYesNoEnum DirectIndirectRate { get { return callaza_i_row.CALLAZA_m_YN("DirectIndirectRate"); } }
        public int AccuracyofQuantities { get { return callaza_i_row.CALLAZA_m_I("AccuracyofQuantities"); } }
        public int PriceAccuracy { get { return callaza_i_row.CALLAZA_m_I("PriceAccuracy"); } }
        public int TotalsAccuracy { get { return callaza_i_row.CALLAZA_m_I("TotalsAccuracy"); } }
        public int RateAccuracy { get { return callaza_i_row.CALLAZA_m_I("RateAccuracy"); } }
        public int PercentageAccuracy { get { return callaza_i_row.CALLAZA_m_I("PercentageAccuracy"); } }
        public int MeasuringAccuracy { get { return callaza_i_row.CALLAZA_m_I("MeasuringAccuracy"); } }
        public string CompanyName { get { return callaza_i_row.CALLAZA_m_S("CompanyName"); } }
        public string Country { get { return callaza_i_row.CALLAZA_m_S("Country"); } }
        public string PrintingHeader { get { return callaza_i_row.CALLAZA_m_S("PrintingHeader"); } }
        public string FederalTaxID { get { return callaza_i_row.CALLAZA_m_S("FederalTaxID"); } }
        public string FederalTaxID2 { get { return callaza_i_row.CALLAZA_m_S("FederalTaxID2"); } }
        public string AdditionalIdNumber { get { return callaza_i_row.CALLAZA_m_S("AdditionalIdNumber"); } }
        public string PhoneNumber1 { get { return callaza_i_row.CALLAZA_m_S("PhoneNumber1"); } }
    }

    public class CompanyInfo
    {
        private CALLAZA_Row callaza_i_row;

        internal CompanyInfo(CALLAZA_Row callaza_a_row)
        {
            callaza_i_row = callaza_a_row;
        }

        public BoYesNoEnum EnableAccountSegmentation { get { return callaza_i_row.CALLAZA_m_YN("EnableAccountSegmentation"); } }
    }

    /// <summary>
    /// Report layouts (RDOC): a new layout's code is its type code and a running number.
    /// </summary>
    public class ReportLayoutsService
    {
        private Company callaza_i_sboCompany;

        internal ReportLayoutsService(Company callaza_a_sboCompany)
        {
            callaza_i_sboCompany = callaza_a_sboCompany;
        }

        public object GetDataInterface(ReportLayoutsServiceDataInterfaces interfaceCode)
        {
            if (interfaceCode == ReportLayoutsServiceDataInterfaces.rlsdiReportLayoutParams)
                return new ReportLayoutParams();
            return new ReportLayout();
        }

        public ReportLayoutParams AddReportLayout(ReportLayout pIReportLayout)
        {
            ReportLayoutParams callaza_l_params = new ReportLayoutParams();
            callaza_i_sboCompany.CALLAZA_m_Atomic(() =>
            {
                long callaza_l_lNumber = Convert.ToInt64(callaza_i_sboCompany.CALLAZA_m_Scalar("SELECT nextval('\"RDOC_DocCode\"')"));
                callaza_l_params.LayoutCode = pIReportLayout.TypeCode + callaza_l_lNumber.ToString("D4");
                return callaza_i_sboCompany.CALLAZA_m_Execute("INSERT INTO \"RDOC\" (\"DocCode\", \"DocName\", \"Remarks\", \"Language\", \"TypeCode\", \"Author\", \"Category\") " +
                    "VALUES ($1, $2, $3, $4, $5, $6, $7)", callaza_l_params.LayoutCode, pIReportLayout.Name, pIReportLayout.Remarks,
                    pIReportLayout.language, pIReportLayout.TypeCode, pIReportLayout.Author, (int)pIReportLayout.Category);
            });
            return callaza_l_params;
        }

        public void DeleteReportLayout(ReportLayoutParams pIReportLayoutParams)
        {
            if (callaza_i_sboCompany.CALLAZA_m_Atomic(() => callaza_i_sboCompany.CALLAZA_m_Execute("DELETE FROM \"RDOC\" WHERE \"DocCode\" = $1", pIReportLayoutParams.LayoutCode)) == 0)
                throw new InvalidOperationException("Report layout " + pIReportLayoutParams.LayoutCode + " not found");
        }
    }

    public class ReportLayout
    {
        internal ReportLayout() { }

        public string Name { get; set; }
        public string Remarks { get; set; }
        public int language { get; set; }
        public string TypeCode { get; set; }
        public string Author { get; set; }
        public ReportLayoutCategoryEnum Category { get; set; }
    }

    public class ReportLayoutParams
    {
        internal ReportLayoutParams() { }

        public string LayoutCode { get; set; }
    }

    /// <summary>
    /// Where a blob goes: the table, its field and the key segments of the row.
    /// </summary>
    public class BlobParams
    {
        internal BlobParams()
        {
            BlobTableKeySegments = new BlobTableKeySegments();
        }

        public string Table { get; set; }
        public string Field { get; set; }
        public BlobTableKeySegments BlobTableKeySegments { get; private set; }
    }

    public class BlobTableKeySegments
    {
        internal List<BlobTableKeySegment> callaza_i_lstSegments = new List<BlobTableKeySegment>();

        public BlobTableKeySegment Add()
        {
            BlobTableKeySegment callaza_l_segment = new BlobTableKeySegment();
            callaza_i_lstSegments.Add(callaza_l_segment);
            return callaza_l_segment;
        }
    }

    public class BlobTableKeySegment
    {
        internal BlobTableKeySegment() { }

        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class Blob
    {
        internal Blob() { }

        /// <summary>
        /// The content in Base64.
        /// </summary>
        public string Content { get; set; }
    }
}
