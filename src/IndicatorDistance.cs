/*
 * Holds one shared flag for whether the map is showing.
 */
using UnityEngine;

public class IndicatorDistance : MonoBehaviour {

	public static bool isShowingMap;
}
