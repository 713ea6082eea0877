namespace SoldevoUtil
{
}
