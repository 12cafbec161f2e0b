/// <summary>
/// Internal class holding only an empty private static method; no shown code refers to it.
/// </summary>
internal class OpenAccessEnhancedModuleInfo
{
    private static void OpenAccessEnhancedDummy() { }
}
