using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using Wavegram.RxControls.Data.Entity;

namespace PelneZa.Core.Model.Base
{
    /// <summary>
    /// The table attribute names Base.ProgramMenu, so this weather type reads whatever columns that
    /// table holds.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.Table("ProgramMenu", Schema = "Base")]
    public class OpenWeatherApp : BaseEntity
    {
        /// <summary>
        /// Identity key: the database assigns Idx on insert.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [DisplayName("Index")]
        public long Idx { get; }

        [DisplayName("일자")]
        public DateTime AppDate { get; }
        [DisplayName("지역명")]
        public string CityName { get; }
        /// <summary>
        /// Temperature is decimal while WindSpeed and CloudsStatus are strings, so only temperature
        /// and humidity carry numeric types.
        /// </summary>
        [DisplayName("온도")]
        public decimal MainTemp { get; }
        [DisplayName("습도")]
        public int MainHumidity { get; }
        [DisplayName("날씨상태")]
        public string WeatherStatus { get; }
        [DisplayName("날씨상세")]
        public string WeatherDesc { get; }
        [DisplayName("이미지ID")]
        public string WeatherImg { get; }
        [DisplayName("풍속")]
        public string WindSpeed { get; }
        [DisplayName("구름양")]
        public string CloudsStatus { get; }
        [DisplayName("CreateDate")]
        public DateTime CreateDate { get; }
        /// <summary>
        /// The Str properties are NotMapped display text with no column behind them; being
        /// get-only, nothing shown assigns them.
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
