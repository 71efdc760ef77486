/*
 * Runs an in-process MQTT broker on a free loopback port, records every message published to it,
 * and points the app at it through the Mqtt:Port setting. Each device created or edited under a
 * random tenant must appear in that tenant's list and publish one message. An invalid form must
 * publish nothing and save nothing.
 */
using System.Buffers;
using System.Net;
using System.Net.Sockets;
using MQTTnet.Server;

namespace MeterReader.Tests;

public class DeviceTests
{
    [Fact]
    public async Task Devices_are_saved_for_the_tenant_and_told_over_mqtt()
    {
        // Binding to port 0 lets the system pick a free port, which the test reads and then
        // releases for the broker.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        using var broker = new MqttServerFactory().CreateMqttServer(new MqttServerOptionsBuilder()
            .WithDefaultEndpoint().WithDefaultEndpointBoundIPAddress(IPAddress.Loopback).WithDefaultEndpointPort(port).Build());
        var frames = new List<(string, string)>();
        broker.InterceptingPublishAsync += publish =>
        {
            // The handler runs on broker threads, so the list is locked. Payloads are kept as hex
            // so they compare as strings.
            lock (frames) frames.Add((publish.ApplicationMessage.Topic, Convert.ToHexString(publish.ApplicationMessage.Payload.ToArray())));
            return Task.CompletedTask;
        };
        await broker.StartAsync();
        await using var app = new MeterReaderApp();
        app.Settings["Mqtt:Port"] = port.ToString();
        var client = app.CreateClient();
        // The __tenant header places every request from this client under a new tenant.
        client.DefaultRequestHeaders.Add("__tenant", Guid.NewGuid().ToString());
        Dictionary<string, string> Device(string id, string name, string days) => new()
        {
            ["SmartCameraDevice.device_id"] = id, ["SmartCameraDevice.device_name"] = name,
            ["SmartCameraDevice.capture_interval_days"] = days, ["SmartCameraDevice.capture_time"] = "08:30"
        };

        var list = await (await client.PostFormAsync("/Create", Device("CAM-1", "Kitchen", "3"))).Content.ReadAsStringAsync();
        Assert.Contains("<td>Kitchen</td>", list);
        SpinWait.SpinUntil(() => frames.Count == 1, 5000);
        Assert.Equal([("ics/meter-reader/req/v1/CAM-1", "EE010000000200007ECF")], frames);
        // A client without the tenant header does not see the device.
        Assert.DoesNotContain("CAM-1", await app.CreateClient().GetStringAsync("/"));

        var edit = System.Text.RegularExpressions.Regex.Match(list, "href=\"(/Edit/\\d+)\"").Groups[1].Value;
        var edited = Device("CAM-1", "Cellar", "5");
        list = await (await client.PostFormAsync(edit, edited)).Content.ReadAsStringAsync();
        Assert.Contains("<td>Cellar</td>\n            <td>5</td>", list);
        SpinWait.SpinUntil(() => frames.Count == 2, 5000);
        Assert.Equal(2, frames.Count);

        // An empty device_id fails validation. The form comes back with status 200 and an error,
        // and no device or message is added.
        var refused = await client.PostFormAsync("/Create", Device("", "Nameless", "1"));
        Assert.Equal(HttpStatusCode.OK, refused.StatusCode);
        Assert.Contains("field is required", await refused.Content.ReadAsStringAsync());
        Assert.DoesNotContain("Nameless", await client.GetStringAsync("/"));
        Assert.Equal(2, frames.Count);
    }
}
