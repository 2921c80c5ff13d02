// Stand-in for the anysdk sign-in SDK's user plugin (the SDK is not here): no function is supported unless
// a test says so, and a call is only logged.
using System.Collections.Generic;
using UnityEngine;

namespace anysdk
{
	public class AnySDKUser
	{
		static HashSet<string> s_Supported = new HashSet<string>();

		// Test-only: says whether the (absent) SDK supports a function.
		public static void setSupportFunction(string functionName, bool supported)
		{
			if (supported)
			{
				s_Supported.Add(functionName);
			}
			else
			{
				s_Supported.Remove(functionName);
			}
		}

		public static bool isSupportFunction(string functionName)
		{
			return s_Supported.Contains(functionName);
		}

		public static void callFunction(string functionName)
		{
			Debug.Log("AnySDKUser.callFunction " + functionName);
		}
	}
}
