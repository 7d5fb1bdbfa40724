/*
 * Draws fur as a stack of child objects, one per shell, each showing the same mesh with a material
 * made from shellShader. Each build copies its values from Settings.instance. Shells are rebuilt
 * on enable and on refreshShells, and destroyed on disable.
 */
using UnityEngine;

public class ShellFur : MonoBehaviour
{
	public Mesh shellMesh;
	public Shader shellShader;
	private Material shellMat;

	private GameObject[] shells;

    /// <summary>
    /// These inspector values are overwritten from Settings each time buildShells runs.
    /// </summary>
    public int numShells = 16; 	//the initial number
	public float length = 0.15f; //the initial length 
    public float density = 100.0f;
    public float thickness = 1.0f;
	public int tipThin = 1;
	public float flex = 1.0f;
	public float displacement = 0.1f;
	private Vector3 displacementDir = new Vector3(0.0f, 0.0f, 0.0f);

	public Color shellColour;
	public Color rootColour;


	void OnDisable()
	{
		destroyShells ();
	}

	void OnEnable()
	{
		// Skipped until Settings exists, because buildShells reads Settings.instance.
		if (Settings.instance) 
			refreshShells ();
	}

	public void refreshShells ()
	{
		// Old shells and materials are destroyed first so repeated refreshes do not stack shells.
		destroyShells ();
		buildShells ();
	}

	private void destroyShells()
	{
		if (shells != null) 
		{
			for (int i = 0; i < shells.Length; i++) 
			{
				// Reading .material gives each renderer its own copy, so that copy and the shared
				// shellMat are destroyed separately.
				Destroy (shells [i].GetComponent<MeshRenderer> ().material);
				Destroy (shells [i]);
			}
			Destroy (shellMat);
			shells = null;
		}
	}

	private void buildShells()
	{
		numShells = Settings.instance.numShells;
		length = Settings.instance.length;
		thickness = Settings.instance.thickness;
		tipThin = Settings.instance.tipThin;
		density = Settings.instance.density;

		shellMat = new Material(shellShader);
		shells = new GameObject[numShells];

		for (int i = 0; i < numShells; i++) 
		{
			shells [i] = new GameObject ("Shell " + i.ToString ());
			shells [i].AddComponent<MeshFilter>();
			shells [i].AddComponent<MeshRenderer>();
			shells [i].GetComponent<MeshFilter> ().mesh = shellMesh;
			shells [i].GetComponent<MeshRenderer> ().material = shellMat;
			// Passing false keeps each shell's local position, rotation and scale at identity, so
			// it follows this object's transform.
			shells [i].transform.SetParent (this.transform, false);

			//Shell Shader Hand Over
			shells [i].GetComponent<MeshRenderer> ().material.SetInt ("totalShells", numShells);
			// Shell index runs from 0 to numShells-1; for example, 16 shells give 0 to 15.
			shells [i].GetComponent<MeshRenderer> ().material.SetInt ("currShell", i);
			shells [i].GetComponent<MeshRenderer> ().material.SetFloat ("hairLength", length);
			shells [i].GetComponent<MeshRenderer> ().material.SetFloat ("density", density);
			shells [i].GetComponent<MeshRenderer> ().material.SetFloat ("thickness", thickness);
			shells [i].GetComponent<MeshRenderer> ().material.SetFloat ("tipThin", tipThin);
			shells [i].GetComponent<MeshRenderer> ().material.SetFloat ("flex", flex);
			shells [i].GetComponent<MeshRenderer> ().material.SetFloat ("displacement", displacement);

			shells [i].GetComponent<MeshRenderer> ().material.SetVector("shellColour", shellColour);
			shells [i].GetComponent<MeshRenderer> ().material.SetVector("rootColour", rootColour);
		}
	}
}
