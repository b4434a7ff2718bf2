// The Loader scene: the version check, and the update dialog when the version differs.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Builds the root inactive and activates it only after the Loader's dialog fields are set, so
    /// the Loader is never enabled with them empty.
    /// </summary>
    static void BuildLoader()
    {
        GameObject root = Root("Loader");
        Loader loader = root.AddComponent<Loader>();
        loader.updateDialog = UpdateDialog(root.transform);
        loader.alertDialog = Alert(root.transform);
        root.SetActive(true);
    }

    static UpdateDialog UpdateDialog(Transform parent)
    {
        UpdateDialog dialog = Obj("updateDialog", parent, typeof(UpdateDialog)).GetComponent<UpdateDialog>();
        // The download address is ServerUrl plus a fixed path, so changing ServerUrl moves it as
        // well.
        dialog.url = ServerUrl + "/games/update.apk";
        Btn(dialog.transform, "closeBtn", dialog.Close);
        return dialog;
    }

    static AlertDialog Alert(Transform parent)
    {
        // The alert dialog gets no button or listener here.
        return Obj("alertDialog", parent, typeof(AlertDialog)).GetComponent<AlertDialog>();
    }
}
