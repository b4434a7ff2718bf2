/*
 * Downloads an Android package from url and installs it. Upgrade starts DownloadAndSave, which in
 * turn starts ShowProgress to poll the request every 0.1 s for the slider and label. On success
 * the bytes are written in chunks to the persistent data folder, an Android install intent is
 * launched and the app quits. Download errors are shown in the label and end the process.
 */
using System;
using System.Collections;
using UnityEngine;

public class UpdateDialog : MonoBehaviour
{
	public string url;

	private string pathToDownload;

	public UnityEngine.UI.Text text;

	private WWW www;

	public UnityEngine.UI.Slider slider;

	private void Start()
	{
		text.text = "Please upgrade to the latest version to continue playing Triple Chance";
		slider.minValue = 0f;
		slider.maxValue = 1f;
	}

	public void Upgrade()
	{
		Debug.Log(Application.persistentDataPath + "temp");
		// FileMode.Create overwrites, so each download replaces the file at this fixed path.
		pathToDownload = Application.persistentDataPath + "/NPL-Live.apk";
		Debug.Log("pathToDownload: " + pathToDownload);
		StartCoroutine(DownloadAndSave());
	}

	public void Close()
	{
		StopCoroutine(DownloadAndSave());
		StopCoroutine(ShowProgress(www));
		// Only an unfinished request is disposed, which aborts it.
		if (www != null && !www.isDone)
		{
			www.Dispose();
		}
		base.gameObject.SetActive(false);
	}

	private IEnumerator DownloadAndSave()
	{
		Debug.Log("Download started");
		text.text = "Downloading...";
		www = new WWW(url);
		StartCoroutine(ShowProgress(www));
		// Yielding the WWW waits until the download ends, with or without an error.
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			text.text = www.error;
			yield break;
		}
		byte[] bytes = www.bytes;
		Debug.Log("Download Completed");
		text.text = "Saving to disk...";
		WriteAllBytes(pathToDownload, bytes, 4096);
		Debug.Log("Download Written to disk");
	}

	private IEnumerator ShowProgress(WWW www)
	{
		while (!www.isDone)
		{
			Debug.Log(www.progress * 100f);
			// "F" formatting rounds progress to two decimals before it is parsed back, so 0.4567
			// becomes 0.46.
			slider.value = Convert.ToSingle(www.progress.ToString("F"));
			text.text = "Downloading...\n" + www.progress.ToString("P");
			yield return new WaitForSeconds(0.1f);
		}
	}

	private void WriteAllBytes(string fileName, byte[] bytes, int chunkSizeDesired = 4096)
	{
		using System.IO.FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Create);
		using System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(fileStream);
		int remaining = bytes.Length;
		int offset = 0;
		// Example: 10000 bytes are written as 4096, 4096 and 1808, moving the slider to about
		// 0.41, 0.82 and 1.0. An empty array skips the loop and leaves an empty file.
		while (remaining > 0)
		{
			int chunkSize = Mathf.Min(chunkSizeDesired, remaining);
			binaryWriter.Write(bytes, offset, chunkSize);
			offset += chunkSize;
			remaining -= chunkSize;
			slider.value = (float)offset / (float)bytes.Length;
			text.text = "Saving to disk...\n" + $"{(float)offset / (float)bytes.Length:P1}";
			Debug.Log($"{(float)offset / (float)bytes.Length:P1}");
		}
		binaryWriter.Close();
		fileStream.Close();
		text.text = "Saved in disk";
		installApp(fileName);
		// The app quits whether or not installApp started the installer.
		Application.Quit();
	}

	/// <summary>
	/// Builds an ACTION_VIEW intent with the package-archive MIME type and a content URI from
	/// FileProvider under "&lt;package name&gt;.fileprovider". getUriForFile only succeeds if a
	/// provider with that authority is declared. The read-grant flag lets the installer open the
	/// URI. Any exception is logged and returns false.
	/// </summary>
	private bool installApp(string apkPath)
	{
		Debug.Log("installApp started");
		bool result = true;
		try
		{
			AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject context = activity.Call<AndroidJavaObject>("getApplicationContext");
			Debug.Log("1");
			string authority = context.Call<string>("getPackageName") + ".fileprovider";
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			string action = intentClass.GetStatic<string>("ACTION_VIEW");
			AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", action);
			Debug.Log("2");
			int newTaskFlag = intentClass.GetStatic<int>("FLAG_ACTIVITY_NEW_TASK");
			int grantReadFlag = intentClass.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION");
			AndroidJavaObject file = new AndroidJavaObject("java.io.File", apkPath);
			AndroidJavaObject uri = new AndroidJavaClass("android.support.v4.content.FileProvider").CallStatic<AndroidJavaObject>("getUriForFile", context, authority, file);
			Debug.Log("3");
			intent.Call<AndroidJavaObject>("setDataAndType", uri, "application/vnd.android.package-archive");
			intent.Call<AndroidJavaObject>("addFlags", newTaskFlag);
			intent.Call<AndroidJavaObject>("addFlags", grantReadFlag);
			activity.Call("startActivity", intent);
			Debug.Log("4");
		}
		catch (Exception ex)
		{
			Debug.LogError("exception: " + ex.ToString());
			result = false;
		}
		Debug.Log("end");
		return result;
	}
}
