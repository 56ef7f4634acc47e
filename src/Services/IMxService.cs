namespace Jalmenex.MxProtocolCommon.Services
{
    /// <summary>
    /// Сервис для предоставления доступа к данным устройств МХ.
    /// </summary>
    public interface IMxService
    {
    }
}
