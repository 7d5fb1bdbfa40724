/*
 * Each test rebuilds the scene through Program.Load and drives it with the host's text commands,
 * checking the printed report or the model's child shells. One test starts the built program as a
 * separate process to see quit end it.
 */
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, as the tests share the engine's static state.
public class JobTests
{
	/// <summary>
	/// xUnit creates a new instance for every test, so each test starts from a fresh Load.
	/// </summary>
	public JobTests() => Program.Load();

	// Gives what the last command printed.
	private static string Run(params string[] lines) => lines.Aggregate("", (printed, line) => Program.Run(line));

	private static Transform[] Shells() => Program.model.transform.Cast<Transform>().ToArray();

	[Theory]
	[InlineData("w", "0.1305, 0, 0")]
	[InlineData("s", "-0.1305, 0, 0")]
	[InlineData("a", "0, 0.1305, 0")]
	[InlineData("d", "0, -0.1305, 0")]
	public void TurnTheView(string key, string turn)
	{
		string turned = Run("press " + key, "frames 60");
		// 0.1305 and 0.9914 are the sine and cosine of 7.5°, the quaternion of a 15° turn about
		// one axis.
		Assert.StartsWith("rotation (" + turn + ", 0.9914) scale (1, 1, 1)\n", turned);
		// Another 60 frames after release must leave the report unchanged, so turning stops with
		// the key.
		Assert.Equal(turned, Run("release " + key, "frames 60"));
	}

	[Fact]
	public void ZoomTheView()
	{
		Run("press e", "frames 600");
		Assert.InRange(Program.camera.transform.localScale.z, 3f, 3.005f);
		Run("release e", "press q", "frames 600");
		Assert.InRange(Program.camera.transform.localScale.z, 0.295f, 0.3f);
	}

	[Fact]
	public void ResetTheView()
	{
		Assert.StartsWith("rotation (0, 0, 0, 1) scale (1, 1, 1)\n", Run("press a", "press e", "frames 30", "reset"));
	}

	[Fact]
	public void HideAndShowTheScene()
	{
		Run("hide", "shells 4");
		Assert.True(Program.loader.gameObject.activeSelf);
		Assert.Empty(Shells());
		Run("show");
		Assert.Equal(4, Shells().Length);
		Run("hide");
		Settings.instance = null;
		Run("show");
		Assert.Empty(Shells());
	}

	[Fact]
	public void ApplyTheFurSettings()
	{
		string report = Run("shells 3.9", "length 0.3", "thickness 2", "density 50", "thin off");
		// A shell count of 3.9 yields 3 shells, not 4.
		Assert.Equal(3, Shells().Length);
		Assert.Contains("\nShell 2: totalShells 3, currShell 2, hairLength 0.3, density 50, thickness 2, tipThin 0,", report);
	}

	[Fact]
	public void BuildTheShellFur()
	{
		string report = Run("frames 1");
		Transform[] shells = Shells();
		// The count of 16 comes from the shell slider value set in Load, and every shell must
		// share the model's mesh and shader.
		Assert.Equal(16, shells.Length);
		for (int i = 0; i < 16; i++)
		{
			Assert.Contains($"\nShell {i}: totalShells 16, currShell {i}, hairLength 0.15, density 100, thickness 1, tipThin 1, flex 1, displacement 0.1, shellColour (0.8, 0.6, 0.4, 1), rootColour (0.3, 0.2, 0.1, 1)\n", report);
			Assert.Same(Program.model.shellMesh, shells[i].gameObject.GetComponent<MeshFilter>().mesh);
			Assert.Same(Program.model.shellShader, shells[i].gameObject.GetComponent<MeshRenderer>().material.shader);
		}
		Run("shells 0");
		Assert.Empty(Shells());
	}

	[Fact]
	public void QuitEndsTheProgram()
	{
		Process program = Process.Start(new ProcessStartInfo("dotnet", "Example.dll") { RedirectStandardInput = true, RedirectStandardOutput = true });
		program.StandardInput.WriteLine("jump\nquit");
		Assert.True(program.WaitForExit(20000));
		// The unknown command prints only its error line, and the report of quit follows before
		// the process exits.
		Assert.StartsWith("unknown command: jump\nrotation", program.StandardOutput.ReadToEnd());
	}
}
