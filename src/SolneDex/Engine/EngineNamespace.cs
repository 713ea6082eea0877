namespace SolneDex.Engine
{
}
