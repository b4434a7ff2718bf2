/*
 * Startup screen: fetches a version record over HTTP, compares its M field with
 * Application.version, and then either opens the update dialog or shows two half-second status
 * texts and loads the named scene asynchronously. A failed request shows the alert dialog and ends
 * the coroutine, so the scene never loads. Awake hides the update dialog and Start hides the alert
 * before the coroutine begins.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Networking;
using LitJson;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

public class Loader : MonoBehaviour
{
    AsyncOperation async;

    public Text txt;

    public UpdateDialog updateDialog;

    public AlertDialog alertDialog;

    private void Awake()
    {
        updateDialog.gameObject.SetActive(false);
    }
    
    // Start is called before the first frame update
    void Start()
    {
        alertDialog.gameObject.SetActive(false);
        StartCoroutine(LoadALevel("wheel"));
    }


    

    private IEnumerator LoadALevel(string levelName)
    {
        
        string data = "";

        string endpoint = "http://203.0.113.10:9097/games/gameHistoryREST/getversion";

        Debug.Log("loading version url");
        using (UnityWebRequest webRequest = UnityWebRequest.Get(endpoint))
        {

            yield return webRequest.SendWebRequest();

            while (!webRequest.downloadHandler.isDone) yield return null;

            if (string.IsNullOrEmpty(webRequest.error))
            {
                data = webRequest.downloadHandler.text;

            }
            else
            {
                alertDialog.gameObject.SetActive(true);
                alertDialog.SetText("Error Connecting to server");
                Debug.Log("Error Connecting to server");
                yield break;
            }

        }
        // JsonMapper fills VersionObject's P, D and M properties from keys of the same names; only
        // M is used here.
        VersionObject jsonObject = JsonMapper.ToObject<VersionObject>(data);

        Debug.Log(data);

        // This is plain string inequality, so any difference, not only an older number, leads to
        // the upgrade path.
        if(jsonObject.M != Application.version)
        {
            updateDialog.gameObject.SetActive(true);
            updateDialog.Upgrade();
        }
        else
        {
            txt.text = "Connecting...";
            yield return new WaitForSeconds(.5f);
            txt.text = "Loading...";
            yield return new WaitForSeconds(.5f);
            async = SceneManager.LoadSceneAsync(levelName);
            yield return async;

        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}

public class VersionObject
{
    public string P { get; set; }
    public string D { get; set; }
    public string M { get; set; }
}
