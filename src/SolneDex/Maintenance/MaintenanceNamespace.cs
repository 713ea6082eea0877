namespace SolneDex.Maintenance
{
}
