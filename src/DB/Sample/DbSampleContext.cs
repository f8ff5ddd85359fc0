/*
 * Declares a sample context holding one repository per sample model type, built in its
 * parameterless constructor.
 */
using PelneZa.App.Model.Sample;
using Wavegram.RxEntityFramework;
using Wavegram.RxEntityFramework.DbDac;

namespace PelneZa.Core.DB.Sample
{
    /// <summary>
    /// Paired with table：Sample
    /// </summary>
    public class DbSampleContext : BaseDbContext
    {

        /// <summary>
        /// 示例
        /// </summary>
        public SampleModelContext SampleModel { get; set; }


        /// <summary>
        /// 产品详情
        /// </summary>
        public ProductDetailContext ProductDetail { get; set; }

        /// <summary>
        /// 产品
        /// </summary>
        public ProductContext Product { get; set; }

        /// <summary>
        /// Takes no SqlDac, so each repository receives this context's own Dac as it stands while
        /// the constructor runs. DbContext creates this object through a field initializer and
        /// never passes it a connection.
        /// </summary>
        public DbSampleContext()
        {

            SampleModel = new SampleModelContext() { Dac = Dac };

                ProductDetail = new ProductDetailContext() { Dac = Dac };
                Product = new ProductContext() { Dac = Dac };
        }
    }



    /// <summary>
    /// 示例 
    /// </summary>
    public class SampleModelContext : EntityRepository<SampleMasterModel>
    {
    }
    /// <summary>
    /// 产品详情 2020-03-20 11:21:37
    /// </summary>
    public class ProductDetailContext : EntityRepository<ProductDetail>
    {
        /// <summary>
        /// Behaviour comes entirely from EntityRepository&lt;ProductDetail&gt;.
        /// </summary>
        public ProductDetailContext()
        {
        }
    }
    /// <summary>
    /// 产品 2020-03-20 11:21:37
    /// </summary>
    public class ProductContext : EntityRepository<Product>
    {
        public ProductContext()
        {
        }
    }
}
