using System.Collections.Generic;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Data.Core.Components;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Utils;
using Xunit;

namespace SyvaRex.Tests.Data
{
    /// <summary>
    /// The values of a record form written into its entity (EntityUtils, as DataWidgetUtils calls
    /// it): the parts of a composite key and the properties.
    /// </summary>
    public class EntityUtilsTests
    {
        public class FivePartKeyEntity : GenericBaseEntity
        {
            [CompositeIdComponent("Key1")] public virtual string Part1 { get; set; }
            [CompositeIdComponent("Key2")] public virtual string Part2 { get; set; }
            [CompositeIdComponent("Key3")] public virtual string Part3 { get; set; }
            [CompositeIdComponent("Key4")] public virtual string Part4 { get; set; }
            [CompositeIdComponent("Key5")] public virtual string Part5 { get; set; }
            [ReadOnlyObject] public virtual int? Counted { get; set; }
            public virtual int? Quantity { get; set; }
        }

        [Fact]
        public void EveryPartOfAFivePartKeyIsTakenFromTheFormValues()
        {
            var entity = new FivePartKeyEntity();
            EntityUtils.GetInstance().CreateComposedPrimaryKey(entity, 5, new Dictionary<string, object>
                { { "Part1", "a" }, { "Part2", "b" }, { "Part3", "c" }, { "Part4", "d" }, { "Part5", "e" } });

            var id = (PenteIdComponent)entity.Id;
            Assert.Equal("a b c d e", string.Join(" ", id.Key1, id.Key2, id.Key3, id.Key4, id.Key5));
        }

        [Fact]
        public void AFormUpdateWritesANullablePropertyButNotAReadOnlyOne()
        {
            var entity = new FivePartKeyEntity { Counted = 3 };
            EntityUtils.GetInstance().ProcessUpdating(entity, "Counted", "");
            EntityUtils.GetInstance().ProcessUpdating(entity, "Quantity", "7");

            Assert.Equal(3, entity.Counted);
            Assert.Equal(7, entity.Quantity);
        }
    }
}
