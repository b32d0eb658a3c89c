// Stand-in for the ParadoxNotion serialization namespace, which a using line names and nothing uses.
namespace ParadoxNotion.Serialization {
}
