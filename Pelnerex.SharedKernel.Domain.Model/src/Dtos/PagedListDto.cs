/*
 * Wraps one page of entities with a total count; AddRange appends another page's items and adopts
 * its Count rather than summing counts.
 */
using System.Collections.Generic;
using Pelnerex.SharedKernel.Domain.Model.Entities;

namespace Pelnerex.SharedKernel.Domain.Model.Dtos
{
    public class PagedListDto<T> where T : EntityBase
    {
        public PagedListDto()
        {
            Items = new List<T>();
        }

        public PagedListDto(List<T> items, long count)
            : this()
        {
            Items = items;
            Count = count;
        }

        public List<T> Items { get; set; }
        public long Count { get; set; }

        public virtual void AddRange(PagedListDto<T> pagedList)
        {
            Items.AddRange(pagedList.Items);
            // Count is replaced, not added to, so after merging pages it reflects the incoming
            // page's total.
            Count = pagedList.Count;
        }
    }
}
