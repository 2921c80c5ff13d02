// Stand-in for the anysdk sign-in SDK's callback holder (the SDK is not here): keeps the one login callback.
namespace anysdk
{
	public class AnySDKCallbackHolder
	{
		static ILoginCallbackInterface s_LoginCallback;

		public static void setLoginCallback(ILoginCallbackInterface callback)
		{
			s_LoginCallback = callback;
		}

		public static ILoginCallbackInterface getLoginCallback()
		{
			return s_LoginCallback;
		}
	}
}
