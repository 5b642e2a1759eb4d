// Stand-in for the Stan's Assets iOS Native StoreKit namespace (SA.iOS.StoreKit). The scripts import it
// but use nothing from it; C# needs one type in a namespace for a using directive to resolve.
namespace SA.iOS.StoreKit
{
    // Placeholder that only makes the namespace exist.
    internal static class Placeholder { }
}
