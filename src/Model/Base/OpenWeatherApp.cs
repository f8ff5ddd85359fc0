/*
 * Maps weather readings to an Entity Framework entity. The database assigns the Idx key, the other
 * mapped properties take their values through private setters, and four string properties prefixed
 * Str are kept out of storage.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.Base
{
    /// <summary>
    /// Weather readings, one row per city and time, in Base.OpenWeatherApp.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.Table("OpenWeatherApp", Schema = "Base")]
    public class OpenWeatherApp : BaseEntity
    {
        /// <summary>
        /// Identity generation means Idx is left unset on insert and filled from the database
        /// afterwards. The private setter keeps callers from assigning it.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [DisplayName("Index")]
        public long Idx { get; private set; }

        [DisplayName("일자")]
        public DateTime AppDate { get; private set; }
        [DisplayName("지역명")]
        public string CityName { get; private set; }
        [DisplayName("온도")]
        public decimal MainTemp { get; private set; }
        [DisplayName("습도")]
        public int MainHumidity { get; private set; }
        [DisplayName("날씨상태")]
        public string WeatherStatus { get; private set; }
        [DisplayName("날씨상세")]
        public string WeatherDesc { get; private set; }
        [DisplayName("이미지ID")]
        public string WeatherImg { get; private set; }
        [DisplayName("풍속")]
        public string WindSpeed { get; private set; }
        [DisplayName("구름양")]
        public string CloudsStatus { get; private set; }
        [DisplayName("CreateDate")]
        public DateTime CreateDate { get; private set; }
        /// <summary>
        /// NotMapped keeps these get-only strings out of the table, so Entity Framework neither
        /// loads nor saves them and LINQ queries against the database cannot translate them.
        /// </summary>
        [NotMapped]
        public string StrTemp { get; }

        [NotMapped]
        public string StrHumidity { get; }
        [NotMapped]
        public string StrWindSpeed { get; }
        [NotMapped]
        public string StrWeatherKor { get; }
    }
}
