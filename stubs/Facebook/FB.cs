// Stand-in for the Facebook SDK (Facebook.Unity.FB): a sign-in service, plain.
namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsLoggedIn { get; internal set; }
    }
}
