// Stand-in for the Boo.Lang namespace, which PatrolBehavior names in a using line but never calls
// and which no registry serves: an empty namespace.
namespace Boo.Lang { }
