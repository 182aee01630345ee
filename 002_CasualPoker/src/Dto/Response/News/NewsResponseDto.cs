/*
 * Collects every news entry from the reply's "list" array, converting each object with the
 * PerseNewsInfo extension; the array must be present, since its Count is read without a null
 * check.
 */
using System.Collections.Generic;
using CasualPoker.Dto.Response;
using CasualPoker.Dto.Response.Utils;
using CasualPoker.Logic.Controllers.News;
using CasualPoker.Model;
using TinyJSON;

namespace CasualPoker.Dto.Response.News {
    public class NewsResponseDto : ResponseDto {
        public List<NewsInfo> news;
        public NewsResponseDto(Variant json) : base(CommandType.EClientCommand.NewsAll) {
            news = new List<NewsInfo>();
            var data = json["list"] as ProxyArray;
            for (int i = 0; i < data.Count; ++i) {
                news.Add((data[i] as ProxyObject).PerseNewsInfo());
            }
        }
    }
}
