// The namespace that ComboTracker imports; none of the files puts a type in it.
namespace SolneDex.Bubble.Game
{
}
