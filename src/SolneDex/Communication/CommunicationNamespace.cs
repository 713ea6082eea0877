namespace SolneDex.Communication
{
}
