namespace CALLAZA.Base.VatService
{
    // Service checkVat
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat", ConfigurationName = "VatService.checkVatPortType")]
    public interface checkVatPortType
    {
        [System.ServiceModel.OperationContractAttribute(Action = "", ReplyAction = "*")]
        checkVatResponse checkVat(checkVatRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "", ReplyAction = "*")]
        System.Threading.Tasks.Task<checkVatResponse> checkVatAsync(checkVatRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "", ReplyAction = "*")]
        checkVatApproxResponse checkVatApprox(checkVatApproxRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "", ReplyAction = "*")]
        System.Threading.Tasks.Task<checkVatApproxResponse> checkVatApproxAsync(checkVatApproxRequest request);
    }
}
