/*
 * Message contract for the checkVat call: the country code and then the VAT number are sent as the
 * two children of a checkVat wrapper element in the service's types namespace.
 */
namespace CALLAZA.Base.VatService
{
    /// <summary>Request of checkVat: the country code and the VAT number to check.</summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName = "checkVat", WrapperNamespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", IsWrapped = true)]
    public class checkVatRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 0)]
        public string countryCode;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 1)]
        public string vatNumber;

        /// <summary>
        /// Kept because the two-argument constructor removes the implicit parameterless one.
        /// </summary>
        public checkVatRequest()
        {
        }

        public checkVatRequest(string countryCode, string vatNumber)
        {
            this.countryCode = countryCode;
            this.vatNumber = vatNumber;
        }
    }
}
