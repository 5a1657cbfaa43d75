/*
 * Declares a callback type that receives an item's integer index.
 */
namespace Common
{
    public delegate void ItemIndexHandler(int index);
}
