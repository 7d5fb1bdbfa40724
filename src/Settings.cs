/*
 * Copies the UI controls into a static shared instance, then tells every active ShellFur to
 * rebuild its shells from those values.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour 
{
	public static Settings instance;

	public Slider shellInput;
	public Slider lengthInput;
	public Slider thickInput;
	public Toggle thinInput;
	public Slider densityInput;

	public int numShells; 	
	public float length; 
	public float thickness;
	public int tipThin;
	public float density;

	void Awake()
	{
		instance = this;
		refreshShells ();
	}

	public void refreshShells()
	{
		getFromUI ();
		foreach (ShellFur s in FindObjectsOfType<ShellFur>()) 
		{
			s.refreshShells ();
		}
	}

	private void getFromUI()
	{
		// The cast drops the fraction, so 16.7 becomes 16 shells.
		Settings.instance.numShells = (int)shellInput.value;
		Settings.instance.length = lengthInput.value;
		Settings.instance.thickness = thickInput.value;
		Settings.instance.density = densityInput.value;

		// Stored as 0 or 1 because ShellFur passes it to the shader as a float.
		if (thinInput.isOn)
			Settings.instance.tipThin = 1;
		else
			Settings.instance.tipThin = 0;
	}

	public void shutdown()
	{
		Application.Quit ();
	}
}
