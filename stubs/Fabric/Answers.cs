// Stand-in for the Fabric.Answers namespace (Crashlytics Answers kit): src only imports it, so only the class is declared.
namespace Fabric.Answers
{
    public static class Answers
    {
    }
}
