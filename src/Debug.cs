/*
 * Stands in for UnityEngine.Debug with static methods whose bodies are empty, so Log, warning,
 * error, exception, DrawLine, Assert and WriteLine calls through this global class do nothing;
 * only ClearDeveloperConsole forwards to Unity.
 */
using UnityEngine;
using System;

public class Debug {
	
	private	 const bool LOG = false;
		
	 public static void LogWarning(object message, UnityEngine.Object context) {
	}
	
	 public static void LogWarning(object message) {
	}
	
	 public static void LogError(object message, UnityEngine.Object context) {
	}
	
	 public static void LogError(object message) {
	}
	
	 public static void Log(object message, UnityEngine.Object context) {
	}
	
	 public static void Log(object message) {
	}
	
	 public static void LogException(Exception exception) {
	}
	
	 public static void LogException(Exception exception, UnityEngine.Object context) {
	}
	
	 public static void DrawLine(Vector3 start, Vector3 end, Color color) {
	}
	
	 public static void ClearDeveloperConsole() {
		// Qualified with UnityEngine so the call reaches Unity's console rather than this class's
		// own method of the same name.
		UnityEngine.Debug.ClearDeveloperConsole();
	}
	
	 public static void Assert(bool message) {
	}
	
	 public static void Assert(bool message, string msg) {
	}
	
	 public static void Assert(bool message, string msg, string msgDetail) {
	}
	
	 public static void WriteLine(string message) {
	}
}
