/*
 * Tree node with a name, an optional value, JSON and path kinds, an operation and a list of
 * children. The parent is fixed at construction, and TypePath starts as None.
 */
namespace Norrivio.Xsb.Utils;
public class Node
{
    public Node(Node? parent, OperationType operationType, string name, TypeJson type = TypeJson.None, string? value = null)
    {
        Name = name;
        Parent = parent;
        Value = value;
        Type = type;
        TypePath = TypePath.None;
        Operation = operationType;
        ChildrenNodes = new();
    }

    public string Name { get; set; }

    public Node? Parent { get; }

    public TypeJson Type { get; set; }

    public TypePath TypePath { get; set; }

    public OperationType Operation { get; set; }

    public string? Value { get; set; }

    public List<Node> ChildrenNodes { get; set; }
}
