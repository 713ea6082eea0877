namespace SolneDex.Bubble.Dialog
{
}
