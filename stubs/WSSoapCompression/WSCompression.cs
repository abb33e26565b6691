// Stands in for the outside SOAP compression library the web service client was built with.
// Each request body goes out as a raw gzip stream and each response body comes back as one; the
// HTTP headers are left alone.
using System;
using System.IO;
using System.IO.Compression;
using System.Web.Services.Protocols;

namespace WSSoapCompression {
    public enum CompressionLevels {
        NoCompression,
        FastestCompression,
        MaximumCompression
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class WSCompression : SoapExtensionAttribute {
        private readonly CompressionLevels level;
        private int priority;

        public WSCompression(CompressionLevels level) {
            this.level = level;
        }

        internal CompressionLevels Level {
            get { return level; }
        }

        public override Type ExtensionType {
            get { return typeof(WSCompressionExtension); }
        }

        public override int Priority {
            get { return priority; }
            set { priority = value; }
        }
    }

    public class WSCompressionExtension : SoapExtension {
        private CompressionLevel level;
        // The stream next to the wire, and the plain-text buffer the serializer works on.
        private Stream wireStream;
        private MemoryStream plainStream;

        public override object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute) {
            switch (((WSCompression)attribute).Level) {
                case CompressionLevels.NoCompression:
                    return CompressionLevel.NoCompression;
                case CompressionLevels.FastestCompression:
                    return CompressionLevel.Fastest;
                default:
                    return CompressionLevel.Optimal;
            }
        }

        // Only used when the extension is configured for a whole type; the library is only ever
        // applied through the attribute.
        public override object GetInitializer(Type serviceType) {
            return CompressionLevel.Optimal;
        }

        public override void Initialize(object initializer) {
            level = (CompressionLevel)initializer;
        }

        // Called once for the request and once for the response.
        public override Stream ChainStream(Stream stream) {
            wireStream = stream;
            plainStream = new MemoryStream();
            return plainStream;
        }

        public override void ProcessMessage(SoapMessage message) {
            switch (message.Stage) {
                case SoapMessageStage.AfterSerialize:
                    plainStream.Position = 0;
                    using (GZipStream gzip = new GZipStream(wireStream, level, true))
                        plainStream.CopyTo(gzip);
                    break;
                case SoapMessageStage.BeforeDeserialize:
                    using (GZipStream gunzip = new GZipStream(wireStream, CompressionMode.Decompress, true))
                        gunzip.CopyTo(plainStream);
                    plainStream.Position = 0;
                    break;
            }
        }
    }
}
