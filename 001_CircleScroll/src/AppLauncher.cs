using UnityEngine;

/// <summary>
/// Предоставляет набор методов, с помощью которых можно обращаться к системным средствам Android.
/// </summary>
public static class AppLauncher
{
	#region PRIVATE MEMBERS
	/// <summary>
	/// Must match the Java class in the Android plugin; a wrong class or method name fails only
	/// when called.
	/// </summary>
	const string ANDROID_CLASS_NAME = "com.ixvevik.utils.AppLauncher";

	/// <summary>
	/// Открывает ссылку в facebook.
	/// </summary>
	/// <param name="url">URL.</param>
	public static void OpenFacebookURL (string url)
	{
		AndroidJavaClass cls = new AndroidJavaClass (ANDROID_CLASS_NAME);
		cls.CallStatic("OpenFacebookURL", url);
		// Releases the JNI reference; a new class object is made on every call.
		cls.Dispose();
	}

	/// <summary>
	/// Открывает меню настроек устройства.
	/// </summary>
	public static void OpenDeviceSettings()
	{
		AndroidJavaClass cls = new AndroidJavaClass (ANDROID_CLASS_NAME);
		cls.CallStatic("OpenSettings");
		cls.Dispose();
	}
	#endregion PRIVATE MEMBERS
}
