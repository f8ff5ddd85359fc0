/*
 * Declares an empty Common class with only a parameterless constructor.
 */
using System.Data.SqlTypes;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.DB
{
    public class Common
    {
        public Common()
        {
        }
    }
}
