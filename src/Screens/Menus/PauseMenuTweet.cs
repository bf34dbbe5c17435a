/*
 * Draws an editable GUI text field in a fixed screen rectangle, keeping up to 25 characters in
 * stringToEdit.
 */
using UnityEngine;
using JetBrains.Annotations;

namespace Assets.Scripts.Screens.Menus {
	public sealed class PauseMenuTweet : MonoBehaviour {

		public string stringToEdit = "Hello World";
		
		void OnGUI()
		{
			stringToEdit = GUI.TextField(new Rect(10, 10, 200, 20), stringToEdit, 25);
		}
	}
}
