/*
 * Component holding one editable string, target, which defaults to "MAIN".
 */
using UnityEngine;

public class MenuTarget : MonoBehaviour {
	public string target = "MAIN";
}
