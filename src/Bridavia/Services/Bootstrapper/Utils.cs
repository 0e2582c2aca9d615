using System.IO;
using UnityEngine;

namespace Bridavia.Services.Bootstrapper
{
	public static class Utils
	{
		/// <summary>
		/// Logs that the requested provider cannot run here and the fallback stands in for it.
		/// </summary>
		public static void WarningWrongService<TRequested, TFallback>()
		{
			Core.Log.Warning($"{typeof(TRequested).Name} is not available on this platform; {typeof(TFallback).Name} is used instead");
		}

		/// <summary>
		/// "save.sav" becomes persistentDataPath/save.sav.
		/// </summary>
		public static string GenerateSavePath(string fileName)
		{
			return Path.Combine(Application.persistentDataPath, fileName);
		}
	}
}
