// Stand-in for the anysdk sign-in SDK's login callback interface (the SDK is not here).
namespace anysdk
{
	public interface ILoginCallbackInterface
	{
		void onUserPluginXInitSuccess(string msg);
		void onUserLoginSuccess(string msg);
	}
}
