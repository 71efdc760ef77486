// Stand-in for ABP's multi-tenancy (Volo.Abp.MultiTenancy, not served here) and the host's tenant
// resolution: the current tenant is the request's __tenant query value or header, else none.
using Microsoft.AspNetCore.Http;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.MultiTenancy;

public interface ICurrentTenant
{
    Guid? Id { get; }
}

public class CurrentTenant(IHttpContextAccessor httpContextAccessor) : ICurrentTenant, ITransientDependency
{
    public Guid? Id
    {
        get
        {
            var request = httpContextAccessor.HttpContext?.Request;
            var tenant = request?.Query["__tenant"].FirstOrDefault() ?? request?.Headers["__tenant"].FirstOrDefault();
            return Guid.TryParse(tenant, out var id) ? id : null;
        }
    }
}
