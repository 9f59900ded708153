// Stand-in for the publisher's SDK namespace, which the daily bonus and store screens import and do not call.
namespace Exceed
{
    internal static class PublisherSdk { }
}
