/// <summary>
/// Lets an item of type T carry its own previous and next links.
/// </summary>
public interface IEZLinkedListItem<T>
{
    T prev { get; set; }
    T next { get; set; }
}
