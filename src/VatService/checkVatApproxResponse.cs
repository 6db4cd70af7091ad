/*
 * Message contracts for the checkVatApprox reply. checkVatApproxResponse reads the sixteen
 * children of a checkVatApproxResponse wrapper, in Order 0 to 15, into public fields. matchCode
 * gives the wire values that the five match fields carry. No constructor is declared, so only the
 * implicit parameterless one exists, and the fields hold null or false until the reply fills them.
 */
namespace CALLAZA.Base.VatService
{
    /// <summary>Response of checkVatApprox: the registered trader data, how each given field matched, and the request's identifier.</summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName = "checkVatApproxResponse", WrapperNamespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", IsWrapped = true)]
    public class checkVatApproxResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 0)]
        public string countryCode;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 1)]
        public string vatNumber;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 2)]
        public string requestDate;

        /// <summary>
        /// Unlike the match fields, valid is a non-nullable bool, so code reading it always gets
        /// true or false, never null.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 3)]
        public bool valid;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 4)]
        public string traderName;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 5)]
        public string traderCompanyType;

        /// <summary>
        /// traderAddress sits between the company type and the street. Because of it, street,
        /// postcode and city take Order 7 to 9 here instead of their request positions 4 to 6.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 6)]
        public string traderAddress;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 7)]
        public string traderStreet;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 8)]
        public string traderPostcode;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 9)]
        public string traderCity;

        /// <summary>
        /// The five match fields, Order 10 to 14, pair with the request's five trader fields: name,
        /// company type, street, postcode and city. None pairs with traderAddress. Each is
        /// nullable, so null means the reply carried no match value for that field.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 10)]
        public matchCode? traderNameMatch;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 11)]
        public matchCode? traderCompanyTypeMatch;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 12)]
        public matchCode? traderStreetMatch;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 13)]
        public matchCode? traderPostcodeMatch;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 14)]
        public matchCode? traderCityMatch;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 15)]
        public string requestIdentifier;
    }

    /// <summary>How a given trader field matched the registered one: "1" valid, "2" invalid.</summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types")]
    public enum matchCode
    {
        /// <summary>
        /// The Value text, "1" or "2", is what appears on the wire. The member names Item1 and
        /// Item2 only label those values.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "1")]
        Item1,

        [System.Runtime.Serialization.EnumMemberAttribute(Value = "2")]
        Item2,
    }
}
