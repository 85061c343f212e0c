/*
 * Field-only sensor payloads: SensorPaltformData holds six double readings and
 * SensorPmPaltformData holds one float pm value, with no validation.
 */
namespace MagicFramework.Common.Platform.Data
{
    public class SensorPaltformData
    {
        public double temperature;
        public double humidity;
        public double alitidudes;
        public double co2;
        public double pressure;
        public double voc;
    }

    public class SensorPmPaltformData
    {
        public float pm;
    }


}
