/*
 * Shared request fields: the acting user, and company and division codes with fixed defaults.
 */
namespace PelneZa.Core.V2
{
    public class BaseOpts
    {
        public string User { get; set; }

        public string ComCode { get; set; } = "1000";

        public string DivCode { get; set; } = "10";
    }
}
