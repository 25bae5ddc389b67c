/*
 * On web player builds, compares the loaded file's name and full address (case-insensitive) with
 * fixed values; on any mismatch it sends the hosting page elsewhere by script and destroys its own
 * object.
 */
using System;
using UnityEngine;

[Serializable]
public class CopyProtection : MonoBehaviour
{
	public CopyProtection()
	{
	}

	public void Start()
	{
		bool flag = false;
		if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
		{
			if (Application.srcValue != "forgetfulness.unity3d")
			{
				flag = true;
			}
			if (string.Compare(Application.absoluteURL, "http://www.journal-host.example/journals/09Spring/forgetfulness/forgetfulness.unity3d", true) != 0)
			{
				flag = true;
			}
			if (flag)
			{
				Application.ExternalEval("top.location.href=\"http://www.journal-host.example/journals/09Spring/forgetfulness/forgetfulness.html\";");
				UnityEngine.Object.Destroy(this.gameObject);
			}
		}
	}

	public void Main()
	{
	}
}
