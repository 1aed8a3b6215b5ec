/*
 * Object debug-dump entry points whose bodies are empty; GetProperties always returns an empty
 * string.
 */
namespace Nix
{
  public class Dbg
  {
    public static void DebugMe(object obj, bool declaredLocalyOnly)
    {
    }

    public static void DebugMe(object obj)
    {
    }

    static string GetProperties(object obj, bool declaredLocalyOnly)
    {
      return string.Empty;
    }

  }
}
