namespace SolneDex.Advertisement.MoreGame
{
}
