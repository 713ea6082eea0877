namespace SolneDex.Bubble.GameRuntimeData
{
}
