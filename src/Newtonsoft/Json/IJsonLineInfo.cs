/*
 * Exposes a line number and a line position, along with a HasLineInfo check.
 */
namespace Newtonsoft.Json
{
  public interface IJsonLineInfo
  {
    bool HasLineInfo();

    int LineNumber { get; }

    int LinePosition { get; }
  }
}
