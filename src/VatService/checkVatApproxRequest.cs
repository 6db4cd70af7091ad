/*
 * Message contract for the checkVatApprox call. Its nine public fields become the child elements
 * of a checkVatApprox wrapper element, in the service's types namespace, in the sequence their
 * Order values give. Two constructors are offered: one leaves every field null for the caller to
 * set one by one, the other fills all nine at once.
 */
namespace CALLAZA.Base.VatService
{
    /// <summary>Request of checkVatApprox: the VAT number, the trader data to match and the requester's VAT number.</summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName = "checkVatApprox", WrapperNamespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", IsWrapped = true)]
    public class checkVatApproxRequest
    {
        /// <summary>
        /// Order fixes each element's place inside the wrapper. The values run from 0 to 8 without
        /// gaps, so a field inserted in the middle means renumbering every field after it.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 0)]
        public string countryCode;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 1)]
        public string vatNumber;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 2)]
        public string traderName;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 3)]
        public string traderCompanyType;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 4)]
        public string traderStreet;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 5)]
        public string traderPostcode;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 6)]
        public string traderCity;

        /// <summary>
        /// The requester pair has Order 7 and 8, after all the trader fields, so it closes the
        /// wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 7)]
        public string requesterCountryCode;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 8)]
        public string requesterVatNumber;

        /// <summary>
        /// Declaring the nine-argument constructor removes the implicit parameterless one, so this
        /// one keeps new checkVatApproxRequest() with all fields null possible.
        /// </summary>
        public checkVatApproxRequest()
        {
        }

        /// <summary>
        /// The parameters come in the same sequence as the Order values, 0 to 8. Each is stored as
        /// given, null included.
        /// </summary>
        public checkVatApproxRequest(string countryCode, string vatNumber, string traderName, string traderCompanyType, string traderStreet, string traderPostcode, string traderCity, string requesterCountryCode, string requesterVatNumber)
        {
            this.countryCode = countryCode;
            this.vatNumber = vatNumber;
            this.traderName = traderName;
            this.traderCompanyType = traderCompanyType;
            this.traderStreet = traderStreet;
            this.traderPostcode = traderPostcode;
            this.traderCity = traderCity;
            this.requesterCountryCode = requesterCountryCode;
            this.requesterVatNumber = requesterVatNumber;
        }
    }
}
