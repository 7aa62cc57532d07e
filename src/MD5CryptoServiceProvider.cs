/// <summary>
/// Empty subclass of MD5 that declares no members of its own.
/// </summary>
public class MD5CryptoServiceProvider : MD5
{}
