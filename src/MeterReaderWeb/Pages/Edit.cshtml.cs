/*
 * Provides a Razor page that edits an existing smart camera device and then re-sends the device
 * its command over MQTT. OnGetAsync loads the row by its route id for the form. OnPostAsync
 * reloads the stored row, copies four editable fields from the posted model into it, saves, and
 * calls PublishMqttMessage. The MQTT frame and its CRC are built the same way as in CreateModel.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Zalvotia.Ics.MeterReader.EntityFrameworkCore;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.Threading;
using MQTTnet;

namespace MeterReaderWeb.Pages
{
    public class EditModel : PageModel
    {
        private readonly MeterReaderDbContext _context;

        /// <summary>
        /// The same CRC-16 parameters as in CreateModel, so both pages produce identical frames.
        /// </summary>
        const ushort CRC16_POLYNOMIAL = 0xA001;
        const ushort INITIAL_CRC = 0xFFFF;
    
        [BindProperty]
        public SmartCameraDevice SmartCameraDevice { get; set; }

        public EditModel(MeterReaderDbContext context)
        {
            _context = context;
        }

        /// <summary>
        /// A missing route id and an id with no matching row both end in 404; otherwise the found
        /// entity fills the bound property for the form.
        /// </summary>
        public async Task<IActionResult> OnGetAsync(int? id)
        {
            if (id == null)
            {
                return NotFound();
            }

            Console.WriteLine("id: "+ id);
            // FindAsync looks up the primary key and can return an entity already tracked by this
            // context without a database round trip.
            SmartCameraDevice = await _context.SmartCameraDevices.FindAsync(id);

            
            if (SmartCameraDevice == null)
            {
                return NotFound();
            }

            return Page();
        }

        /// <summary>
        /// The posted SmartCameraDevice supplies only new field values; the route id decides which
        /// stored row is changed.
        /// </summary>
        public async Task<IActionResult> OnPostAsync(int? id)
        {
            if (!ModelState.IsValid)
            {
                return Page();
            }
            
            Console.WriteLine("id: "+ id);
            // Loading the tracked stored entity, rather than attaching the posted one, means only
            // the fields copied below are written; TenantId and any other columns keep their
            // stored values.
            var SmartCameraDeviceToUpdate = await _context.SmartCameraDevices.FindAsync(id);
            
            if (SmartCameraDeviceToUpdate == null)
            {
                // This logs the id bound from the form, which can differ from the route id that
                // failed to match.
                Console.WriteLine("设备未找到: "+ SmartCameraDevice.id.ToString());
                return NotFound();
            }

            // 更新重集的属性值
            SmartCameraDeviceToUpdate.device_id = SmartCameraDevice.device_id;
            SmartCameraDeviceToUpdate.device_name = SmartCameraDevice.device_name;
            SmartCameraDeviceToUpdate.capture_interval_days = SmartCameraDevice.capture_interval_days;
            // SaveChangesAsync writes only the properties the change tracker sees as modified.
            SmartCameraDeviceToUpdate.capture_time = SmartCameraDevice.capture_time;

            // 保存更改
            await _context.SaveChangesAsync();

             // 发布MQTT消息
            await PublishMqttMessage(SmartCameraDevice.device_id);
            // The publish above uses the posted device_id, so after a rename the frame goes to the
            // new topic, not the old one.
            return RedirectToPage("./Index");
        }

         /// <summary>
         /// Connects with a unique client id and the configured host and port. It publishes one
         /// frame to ics/meter-reader/req/v1/{deviceId} and then disconnects; any connect or
         /// publish exception propagates to OnPostAsync after the save has already happened.
         /// </summary>
         private async Task PublishMqttMessage(string deviceId)
        {   var mqttFactory = new MqttClientFactory();

            using (var mqttClient = mqttFactory.CreateMqttClient())
            {
                var mqtt = HttpContext.RequestServices.GetRequiredService<IConfiguration>().GetSection("Mqtt");
                var options = new MqttClientOptionsBuilder()
                                        .WithClientId("meter_reader_web_app_" + Guid.NewGuid().ToString("N"))
                                        .WithTcpServer(mqtt["Host"], mqtt.GetValue<int>("Port")) // MQTT broker address and port
                                        .WithCredentials("<mqtt-username>", "<mqtt-password>") // Set username and password
                                        .WithCleanSession(true)
                                        .Build();
                await mqttClient.ConnectAsync(options, CancellationToken.None);

                // The frame is identical on every call: header 0xEE, an int 1 over bytes 1–4,
                // control byte 0x02 at byte 5, two zero bytes, then the CRC.
                byte[] payload = new byte[10];
                payload[0] = 0xEE; // 帧头
                BitConverter.GetBytes(1).CopyTo(payload, 1); // 长度1
                payload[5] = 0x02; // 控制字

                // The checksum covers bytes 0–7, and BitConverter stores it in machine byte order
                // at bytes 8–9.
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
        /// Runs over the first length bytes of data, XOR-ing each byte into the register and
        /// shifting right eight times, folding in 0xA001 whenever the dropped bit was 1. When
        /// length is 0 it returns 0xFFFF unchanged.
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
