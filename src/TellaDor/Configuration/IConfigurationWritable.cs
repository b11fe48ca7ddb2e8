/*
 * Write takes an IService together with the IConfigurationSettings to write.
 */
using TellaDor.Services;

namespace TellaDor.Configuration {

    public interface IConfigurationWritable {
        void Write(IService service, IConfigurationSettings settings);
    }
}
