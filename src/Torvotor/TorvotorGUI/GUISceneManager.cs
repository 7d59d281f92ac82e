/*
 * Abstract base for scene controllers that holds two link constants and requires subclasses to
 * handle UI button touches.
 */
using UnityEngine;
using TouchScript.Gestures;

namespace Torvotor.TorvotorGUI
{
	public abstract class GUISceneManager : MonoBehaviour
	{
		public const string SurveyLink = "http://survey.example/surveys/index?id=1";
		public const string MoreAppsLink = "market://search?q=pub:ExamplePublisher";

		public abstract void UIButtonTouchHandler(object sender);
	}
}
