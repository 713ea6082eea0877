namespace SolneDex.Advertisement
{ 
}
