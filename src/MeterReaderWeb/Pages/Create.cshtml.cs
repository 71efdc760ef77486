/*
 * Provides a Razor page that registers a new smart camera device for the current tenant and then
 * sends that device a command over MQTT. A posted form binds to SmartCameraDevice, and OnPostAsync
 * validates it, stamps the tenant, saves it and then calls PublishMqttMessage. PublishMqttMessage
 * opens a short-lived broker connection for each request. It publishes a fixed 10-byte frame whose
 * last two bytes hold a CRC computed by CalculateCRC16, then disconnects.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Zalvotia.Ics.MeterReader.EntityFrameworkCore;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.Text;
using System.Security.Cryptography;
using System.Threading;
using MQTTnet;
using Volo.Abp.MultiTenancy;

namespace MeterReaderWeb.Pages
{
    public class CreateModel : PageModel
    {
        private readonly MeterReaderDbContext _context;
         private readonly ICurrentTenant _currentTenant;

        /// <summary>
        /// Parameters for the reflected CRC-16 used to seal the frame: polynomial 0xA001 (0x8005
        /// reversed) with start value 0xFFFF, the CRC-16/MODBUS setup.
        /// </summary>
        const ushort CRC16_POLYNOMIAL = 0xA001;
        const ushort INITIAL_CRC = 0xFFFF;

        public CreateModel(MeterReaderDbContext context, ICurrentTenant currentTenant)
        {
            _context = context;
             _currentTenant = currentTenant;
        }

        [BindProperty]
        public SmartCameraDevice SmartCameraDevice { get; set; }

        public IActionResult OnGet()
        {
            return Page();
        }

        public async Task<IActionResult> OnPostAsync()
        {
            if (!ModelState.IsValid)
            {
                return Page();
            }

             // The tenant comes from the ambient tenant context, so any TenantId posted with the
             // form is overwritten.
             SmartCameraDevice.TenantId = _currentTenant.Id;
             
            _context.SmartCameraDevices.Add(SmartCameraDevice);
            // The row is saved before publishing, so a broker failure leaves the device stored but
            // throws before the redirect.
            await _context.SaveChangesAsync();

             // 发布MQTT消息
            await PublishMqttMessage(SmartCameraDevice.device_id);

            return RedirectToPage("./Index");
        }

        private async Task PublishMqttMessage(string deviceId)
        {   var mqttFactory = new MqttClientFactory();

            using (var mqttClient = mqttFactory.CreateMqttClient())
            {
                // Broker host and port are read from the "Mqtt" configuration section on every
                // call; a missing Port yields 0 from GetValue<int>.
                var mqtt = HttpContext.RequestServices.GetRequiredService<IConfiguration>().GetSection("Mqtt");
                // A fresh GUID suffix keeps client ids unique across concurrent requests, and a
                // clean session leaves no broker-side state behind.
                var options = new MqttClientOptionsBuilder()
                                        .WithClientId("meter_reader_web_app_" + Guid.NewGuid().ToString("N"))
                                        .WithTcpServer(mqtt["Host"], mqtt.GetValue<int>("Port")) // MQTT broker address and port
                                        .WithCredentials("<mqtt-username>", "<mqtt-password>") // Set username and password
                                        .WithCleanSession(true)
                                        .Build();
                await mqttClient.ConnectAsync(options, CancellationToken.None);

                // Frame layout: byte 0 = 0xEE, bytes 1–4 = int 1 in machine byte order, byte 5 =
                // 0x02, bytes 6–7 stay zero, bytes 8–9 = CRC.
                byte[] payload = new byte[10];
                payload[0] = 0xEE; // 帧头
                BitConverter.GetBytes(1).CopyTo(payload, 1); // 长度1
                payload[5] = 0x02; // 控制字

                // The CRC covers only the first 8 bytes and is written into the last two, low byte
                // first on little-endian machines.
                ushort crc = CalculateCRC16(payload, payload.Length - 2);
                BitConverter.GetBytes(crc).CopyTo(payload, payload.Length - 2);

                var message = new MqttApplicationMessageBuilder()
                    .WithTopic($"ics/meter-reader/req/v1/{deviceId}")
                    .WithPayload(payload)
                    .Build();

                await mqttClient.PublishAsync(message, CancellationToken.None);

                Console.WriteLine("PublishAsync: " + message);
                await mqttClient.DisconnectAsync();
            }
        }

        /// <summary>
        /// Feeds each byte into the low end of the register, then shifts right eight times, XOR-ing
        /// the polynomial in whenever a 1 bit falls out. For example, with first byte 0xEE: 0xFFFF
        /// ^ 0xEE = 0xFF11; its low bit is 1, so (0x7F88) ^ 0xA001 = 0xDF89, then 0x6FC4 ^ 0xA001 =
        /// 0xCFC5, and so on.
        /// </summary>
        private static ushort CalculateCRC16(byte[] data, int length)
        {
            ushort crc = INITIAL_CRC;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int j = 0; j < 8; j++)
                {
                    if ((crc & 0x0001) != 0)
                    {
                        crc = (ushort)((crc >> 1) ^ CRC16_POLYNOMIAL);
                    }
                    else
                    {
                        crc >>= 1;
                    }
                }
            }
            return crc;
        }
    }
}
