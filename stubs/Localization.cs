// Stand-in for ABP's JSON localization (Volo.Abp.Localization, not served here): a resource type
// named XResource reads the texts of Localization/X/en.json embedded in the resource's assembly.
// A key without a text comes back as itself.
using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Localization;

namespace Volo.Abp.Localization;

public class JsonStringLocalizerFactory : IStringLocalizerFactory
{
    private readonly ConcurrentDictionary<Type, IStringLocalizer> _localizers = new();

    public IStringLocalizer Create(Type resourceSource) =>
        _localizers.GetOrAdd(resourceSource, type => new JsonStringLocalizer(ReadTexts(type)));

    public IStringLocalizer Create(string baseName, string location) => new JsonStringLocalizer(new());

    private static Dictionary<string, string> ReadTexts(Type resourceType)
    {
        var name = resourceType.Name.RemovePostFix("Resource");
        // Only en.json is read, whatever the current culture. ABP picks the texts for the
        // request's culture.
        var file = new EmbeddedFileProvider(resourceType.Assembly).GetFileInfo($"Localization/{name}/en.json");
        if (!file.Exists)
        {
            return new();
        }

        using var stream = file.CreateReadStream();
        return JsonNode.Parse(stream)!["texts"].Deserialize<Dictionary<string, string>>()!;
    }

    private class JsonStringLocalizer(Dictionary<string, string> texts) : IStringLocalizer
    {
        public LocalizedString this[string name] =>
            texts.TryGetValue(name, out var text) ? new(name, text) : new(name, name, resourceNotFound: true);

        public LocalizedString this[string name, params object[] arguments] =>
            new(name, string.Format(this[name].Value, arguments), this[name].ResourceNotFound);

        public IEnumerable<LocalizedString> GetAllStrings(bool includeParentCultures) =>
            texts.Select(text => new LocalizedString(text.Key, text.Value));
    }
}
