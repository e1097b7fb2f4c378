/*
 * Displays an integer on eight spinning digits with up to two thousands separators. SetValue
 * zero-pads the value to eight characters, sends each digit to its BCDXUISpinningDigit, hides the
 * leading zero digits, turns on the separators that the digit count needs, and shifts the content
 * left by half the hidden width. Init finds Digit0 to Digit7 and Split0 to Split1 under the
 * Content child only once; SetValue calls it itself.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class BCDXUISpinningBar : MonoBehaviour
{
	private const int NUMBER_DIGITS = 8; //Fix design
	private const int NUMBER_SPLITS = 2; //Fix design
	
	public Transform content;
	public float digitWidth = 45;
	public float spinningSpeed = 0.25f;
	private List<BCDXUISpinningDigit> digits = new List<BCDXUISpinningDigit> ();
	private List<GameObject> splits = new List<GameObject> ();
	
	private bool initialized;
	private float initX;

	private int currentValue;
	private int nextValue;
	
	public void Init ()
	{
		if (initialized) {
			return;
		}
		
		Transform child = gameObject.transform.FindChild ("Content");	
		for (int i = 0; i < NUMBER_DIGITS; i++) {
			BCDXUISpinningDigit digitComponent = child.FindChild ("Digit" + i).GetComponent<BCDXUISpinningDigit> ();
			digits.Add (digitComponent);
		}
		
		for (int i = 0; i < NUMBER_SPLITS; i++) {
			GameObject splitGameObject = child.FindChild ("Split" + i).gameObject;
			splits.Add (splitGameObject);
		}
		
		for (int i = 0; i < NUMBER_DIGITS; i++) {
			digits [i].gameObject.SetActive (true);
			digits [i].SetCurrentNumber (0);
		}
		for (int i = 0; i < NUMBER_SPLITS; i++) {
			splits [i].SetActive (false);
		}

		initX = child.localPosition.x;

		// -1 marks that no value has been shown yet.
		currentValue = -1;

		initialized = true;
	}
	
	public void SetValue (int value, bool animate = true)
	{
		Init ();
		
		// Values over eight digits show as the largest eight-digit value; negative values give a
		// "-" that int.Parse rejects.
		value = Mathf.Min (value, 99999999);
		int numberDigits = value.ToString ().Length;
		string valueString = GetValueString (value);
		for (int i = 0; i < NUMBER_DIGITS; i++) {
			digits [i].gameObject.SetActive (true);
			digits [i].Stop ();
			// Until a first value has been set, speed is 0, so the first roll completes at once.
			digits [i].SetValue (int.Parse (valueString [i].ToString ()), currentValue == -1 ? 0 : spinningSpeed, animate);
		}
		// Hides leading zeros: 12345 has five digits, so digits 0 to 2 are hidden.
		for (int i = 0; i < NUMBER_DIGITS - numberDigits; i++) {
			digits [i].gameObject.SetActive (false);
		}
		
		// One separator per full group of three after the first: 7 digits give 2, 6 give 1, and 3
		// give 0.
		int numberActiveSplits = numberDigits / 3;
		if (numberDigits % 3 == 0) {
			numberActiveSplits--;
		}
		for (int i = 0; i < numberActiveSplits; i++) {
			splits [i].SetActive (true);
		}
		for (int i = numberActiveSplits; i < NUMBER_SPLITS; i++) {
			splits [i].SetActive (false);
		}

		UpdateContentPosition (numberDigits);

		currentValue = value;
	}

	private void UpdateContentPosition (int numberDigits)
	{
		// With digitWidth 45 and five visible digits, the content sits 3 * 45 / 2 = 67.5 left of
		// initX.
		content.localPosition = new Vector3 (initX - (NUMBER_DIGITS - numberDigits) * digitWidth / 2, content.localPosition.y, content.localPosition.z);
	}

	private string GetValueString (int value)
	{
		string valueString = value.ToString ();
		for (int i = valueString.Length; i < NUMBER_DIGITS; i++) {
			valueString = "0" + valueString;
		}
		return valueString;
	}
}
