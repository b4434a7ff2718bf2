/*
 * Provides a static RefreshInfoUI hook whose body does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class GroupBtn : MonoBehaviour
{
    public static void RefreshInfoUI()
    {
    }
}
