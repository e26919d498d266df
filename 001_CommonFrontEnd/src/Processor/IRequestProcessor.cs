/*
 * Two contracts that each produce an EBaseRequest, one from a BaseRequest and the other from an
 * AdminOTPModel.
 */
using CommonFrontEnd.Model;

namespace CommonFrontEnd.Processor
{
    public interface IRequestProcessor
    {
        Model.ETIMessageStructure.EBaseRequest Convert(BaseRequest oBaseRequest);
    }

    public interface IRequestProcessorFprAdminOTP
    {
        Model.ETIMessageStructure.EBaseRequest Convert(Model.OTP.AdminOTPModel oAdminOTPModel);
    }
}
