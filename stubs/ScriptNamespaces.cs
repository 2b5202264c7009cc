// Stand-in for the UnityScript and Boo runtimes, which no registry serves: the scripts only name these namespaces.
namespace UnityScript.Lang { }
namespace Boo.Lang.Runtime { }
