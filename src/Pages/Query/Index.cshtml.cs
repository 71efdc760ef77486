/*
 * Lists the current tenant's meter images one page at a time, with optional device text and
 * date-range filters. OnGetAsync copies the incoming filters onto the model and builds one EF Core
 * query from them plus a tenant-ownership check. It counts that query to set TotalPages, then
 * fetches one page, newest first. A second query loads device records for only that page's ids so
 * each row gets a device name, and FormatWords turns each stored reading into display text.
 */
using System;
using Zalvotia.Ics.MeterReader.EntityFrameworkCore;
using Microsoft.AspNetCore.Mvc.RazorPages;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp.MultiTenancy;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;


namespace Zalvotia.Ics.MeterReader.Web.Pages.Query
{
    public class IndexModel : AbpPageModel
    {
        private readonly MeterReaderDbContext _context;
        private readonly ICurrentTenant _currentTenant;
        public int PageIndex { get; set; } = 1;
        /// <summary>
        /// This is not bound from the request, so every page holds five rows, and both Skip/Take
        /// and TotalPages derive from it.
        /// </summary>
        public int PageSize { get; set; } = 5; 


        public IndexModel(MeterReaderDbContext context, ICurrentTenant currentTenant)
        {
            _context = context;
            _currentTenant = currentTenant;
        }

        /// <summary>
        /// This is only filled by OnGetAsync. A row whose device id has no device record shows the
        /// id itself as DeviceName.
        /// </summary>
        public List<ImageViewModel> Images { get; set; }
        public int TotalPages { get; set; }

        public string SearchTerm { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// The handler's arguments are copied onto the properties so the filters survive into the
        /// rendered page. A pageIndex past the last page gives an empty Images list, not an error.
        /// </summary>
        public async Task OnGetAsync(string searchTerm, DateTime? startDate, DateTime? endDate, int? pageIndex)
        {
            SearchTerm = searchTerm;
            StartDate = startDate;
            EndDate = endDate;

            // A missing, zero or negative page index shows page one.
            PageIndex = Math.Max(pageIndex ?? 1, 1);
            var query = _context.Images.AsQueryable();

            if (!string.IsNullOrEmpty(searchTerm))
            {
                // A row matches when the term is inside either the image's device id or the name
                // of the device with that id; the name lookup runs as a subquery inside the same
                // database query.
                query = query.Where(image => image.device_id.Contains(searchTerm) ||
                    _context.SmartCameraDevices.Where(device => device.device_id == image.device_id).Select(device => device.device_name).FirstOrDefault().Contains(searchTerm));
            }

            if (startDate.HasValue)
            {
                // The start bound is inclusive and keeps whatever time of day was supplied.
                query = query.Where(image => image.received_at >= startDate.Value);
            }

            if (endDate.HasValue)
            {
                // The end date covers that whole day: uploads before the next midnight match.
                query = query.Where(image => image.received_at < endDate.Value.Date.AddDays(1));
            }
            // 添加 TenantId 查询条件
            query = query.Where(image => _context.SmartCameraDevices.Any(device => device.device_id == image.device_id && device.TenantId == _currentTenant.Id));

            // 计算总页数
            var totalRecords = await query.CountAsync();
            // The count is rounded up, so 12 matches at 5 per page give 2.4, which becomes 3
            // pages; no matches give 0.
            TotalPages = (int)Math.Ceiling(totalRecords / (double)PageSize);

            // 获取当前页的数据
            var images = await query.OrderByDescending(image => image.received_at)
                                    .Skip((PageIndex - 1) * PageSize)
                                    .Take(PageSize)
                                    .ToListAsync();
            // 获取所有设备ID
            var deviceIds = images.Select(image => image.device_id).ToList();

            // 查询设备信息
            var devices = await _context.SmartCameraDevices
                .Where(device => deviceIds.Contains(device.device_id))
                .ToDictionaryAsync(device => device.device_id);

            // 映射到 ViewModel
            Images = images.Select(image => new ImageViewModel
            {
                id = image.id,
                device_id = image.device_id,
                words = FormatWords(image.words),
                received_at = image.received_at,
                image_data = image.image_data,
                battery_level = image.battery_level,
                DeviceName = devices.ContainsKey(image.device_id) ? devices[image.device_id].device_name : image.device_id
            }).ToList();
        }
        /// <summary>
        /// A blank reading shows "N/A". An integer is read as tenths: "123" becomes 12.3 and "-5"
        /// becomes -0.5, formatted with the current culture's decimal separator. Any other text,
        /// such as "12.5", is returned unchanged.
        /// </summary>
        private string FormatWords(string words)
        {
            if (string.IsNullOrWhiteSpace(words))
            {
                return "N/A";
            }

            // 尝试将 words 转换为整数
            if (int.TryParse(words, out int wordsValue))
            {
                // 将整数转换为小数并除以 10
                decimal decimalValue = wordsValue / 10.0m;
                // 格式化为保留一位小数
                return decimalValue.ToString("0.0");
            }

            // 如果转换失败，返回原始的 words
            return words;
        }
    }
    /// <summary>
    /// This is one display row: the image's fields are copied across, except that words holds the
    /// formatted reading and DeviceName is looked up from the device records.
    /// </summary>
    public class ImageViewModel
    {
        public int id { get; set; }
        public string device_id { get; set; }  // 设备ID
        public string words { get; set; }  // 记录值
        public DateTime received_at { get; set; }  // 上传时间
        public byte[] image_data { get; set; }  // 图片数据
        public string DeviceName { get; set; }
        public int battery_level { get; set; }  // 电池电量
    }

}
