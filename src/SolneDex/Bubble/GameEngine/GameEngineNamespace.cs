namespace SolneDex.Bubble.GameEngine
{
}
