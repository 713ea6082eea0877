namespace SolneDex.Util
{
}
