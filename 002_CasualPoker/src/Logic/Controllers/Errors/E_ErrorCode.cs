/*
 * Client error codes passed to IErrorHandler.HandleError and IErrorView.ShowError, covering
 * network, purchase, parsing, bundle and server failures. Every value is explicit, from Undefined
 * at 0 to 15, so reordering entries keeps their numbers.
 */
namespace CasualPoker.Logic.Controllers.Errors
{
    public enum E_ErrorCode
    {
        Undefined = 0,
        Socket = 1,                      //low-lvl network error
        PingTimeout = 2,
        PurchaseFailed = 3,
        PurchaseNotInitialized = 4,
        PurchaseCardNotFound = 5,
        ClientResponseHandling = 6,
        ServerJsonParsing = 7,
        NoInternet = 8,
        BattleStartError = 9,
        BundlesInitError = 10,
        BundlesLoadingError = 11,
        ServerErrorGame = 12,
        ServerErrorException = 13,
        Maintenance = 14,
        PlayingOnOtherDevice = 15,
    }
}
