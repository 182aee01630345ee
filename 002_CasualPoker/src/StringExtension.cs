/// <summary>
/// String helpers called as extension methods.
/// </summary>
public static class StringExtension {
    public static bool IsNullOrEmpty(this string value) {
        return string.IsNullOrEmpty(value);
    }
}
