// Stand-in for the anysdk sign-in SDK's tool bar positions (the SDK is not here).
namespace anysdk
{
	public enum AnySDKToolBarPlaceEnum
	{
		kToolBarTopLeft = 1,
		kToolBarTopRight,
		kToolBarMidLeft,
		kToolBarMidRight,
		kToolBarBottomLeft,
		kToolBarBottomRight,
	}
}
