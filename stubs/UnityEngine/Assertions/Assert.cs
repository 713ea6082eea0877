// Stand-in for UnityEngine.Assertions.Assert (Unity engine): src only imports the namespace, so only the class is declared.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
