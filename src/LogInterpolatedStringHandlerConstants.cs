/*
 * Shared pieces of the prefix that the level handlers write before each message.
 */
namespace QuareFen.Logging;

internal class LogInterpolatedStringHandlerConstants
{
    public const string OpeningBracket = "[";
    public const string ClosingBracket = "]";
    public const string Whitespace = " ";
    public const string DateTimeFormat = "MM.dd HH:mm:ss.fff";
}
