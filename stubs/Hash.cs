// Stands in for Boo.Lang.Hash, the Boo runtime's Hashtable: one that takes a collection initializer.
namespace Boo.Lang {
    public class Hash : System.Collections.Hashtable { }
}
