/*
 * Message contract for the checkVat reply. The six children of a checkVatResponse wrapper are
 * read, in Order 0 to 5, into public fields, which hold null or false until the reply fills them.
 */
namespace CALLAZA.Base.VatService
{
    /// <summary>Response of checkVat. requestDate is the xsd:date text as sent (e.g. 2024-01-31+01:00).</summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName = "checkVatResponse", WrapperNamespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", IsWrapped = true)]
    public class checkVatResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 0)]
        public string countryCode;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 1)]
        public string vatNumber;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 2)]
        public string requestDate;

        /// <summary>
        /// Non-nullable, so reading it always yields true or false.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 3)]
        public bool valid;

        /// <summary>
        /// name and address are single strings here, whereas checkVatApproxResponse also splits the
        /// address into street, postcode and city next to its traderAddress.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 4)]
        public string name;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 5)]
        public string address;
    }
}
