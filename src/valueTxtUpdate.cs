/*
 * Half a second after Start, replaces this object's Text with its parent object's name, using a
 * coroutine started by name.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class valueTxtUpdate : MonoBehaviour
{
	private Text Number;

	private void Start()
	{
		Number = GetComponent<Text>();
		StartCoroutine("Txt");
	}

	private IEnumerator Txt()
	{
		yield return new WaitForSeconds(0.5f);
		Number.text = gameObject.name;
		Number.text = transform.parent.name;
	}

	private void Update()
	{
	}
}
