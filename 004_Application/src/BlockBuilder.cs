/*
 * Collects top-level text blocks in an ordered pending list, each block holding one default-type
 * text span. Callers append or insert blocks, then drain the list with TakePendingBlocks, after
 * which the builder starts from empty.
 */
using JaldaTra.Application.Common;
using JaldaTra.Application.Common.Tasks;
using JaldaTra.Shared;
using JaldaTra.Shared.Premises;
using System.Collections.Generic;
using JaldaTra.Application;

public class BlockBuilder
{
    private List<TextBlock> _sections = [];
    public List<TextBlock> TakePendingBlocks()
    {
        // The copy is taken before clearing, so the returned list keeps the blocks while later
        // additions go into a fresh batch.
        List<TextBlock> sections = new(_sections);

        _sections.Clear();
        return sections;
    }

    public TextBlock AddBlockAt(string text, int index)
    {
        return InsertBlock(text, index);
    }

    public TextBlock AddBlock(string text)
    {
        // The parameter is int?, so default here is null and the block is appended rather than
        // inserted at position 0.
        return InsertBlock(text, default);
    }

    private TextBlock InsertBlock(string text, int? index = default)
    {
        TextBlock section = new TextBlock();

        var span = new List<DataText>(1)
        {
            new DataText(text, TaskType.Default, null, null, null, false, false, null, null, null, null, null, false)
        };

        section.Spans = span;

        // An index outside 0..Count makes List.Insert throw.
        if (index.HasValue)
            _sections.Insert(index.Value, section);
        else
            _sections.Add(section);

        return section;
    }
}
