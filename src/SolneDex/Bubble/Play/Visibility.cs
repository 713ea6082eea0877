/*
 * Two-state visibility value; Visible is 0 and so the default.
 */
namespace SolneDex.Bubble.Play
{
	public enum Visibility { Visible, Invisible }
}
