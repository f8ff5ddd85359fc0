/*
 * Holds one title and value pair as a read-only entity.
 */
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.ST;

public class ViewModel_SPC_SUMMARY : BaseEntity
{
    public string Title { get; }

    public string Value { get; }
}
