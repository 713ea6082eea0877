namespace SolneDex.Bubble.Platform
{
}
