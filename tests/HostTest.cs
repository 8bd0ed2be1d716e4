using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in's engine is one static world, as Unity's is.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new world, with PlayerPrefs and the player's files in a temporary folder.
/// </summary>
public abstract class HostTest : IDisposable
{
	protected readonly string folder = Directory.CreateTempSubdirectory().FullName;

	protected HostTest()
	{
		Host.Reset(folder);
	}

	public void Dispose()
	{
		Directory.Delete(folder, true);
	}

	/// <summary>
	/// What the action logs.
	/// </summary>
	protected static string Log(Action action)
	{
		TextWriter console = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetError(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetError(console);
		}
		return log.ToString();
	}
}
