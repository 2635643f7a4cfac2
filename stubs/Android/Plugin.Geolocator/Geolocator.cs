// Stand-in for Xam.Plugin.Geolocator (Plugin.Geolocator, Plugin.Geolocator.Abstractions): a fixed position that a host can set.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;

namespace Plugin.Geolocator.Abstractions
{
    public class Position
    {
        public Position() { }
        public Position(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
        public Position(Position position)
        {
            if (position == null) throw new ArgumentNullException(nameof(position));
            Timestamp = position.Timestamp;
            Latitude = position.Latitude;
            Longitude = position.Longitude;
            Accuracy = position.Accuracy;
        }

        public DateTimeOffset Timestamp { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Accuracy { get; set; }
    }

    public class PositionEventArgs : EventArgs
    {
        public PositionEventArgs(Position position)
        {
            Position = position ?? throw new ArgumentNullException(nameof(position));
        }

        public Position Position { get; private set; }
    }

    public interface IGeolocator
    {
        double DesiredAccuracy { get; set; }
        bool IsGeolocationAvailable { get; }
        bool IsGeolocationEnabled { get; }

        event EventHandler<PositionEventArgs> PositionChanged;

        Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false);
        Task<IEnumerable<Position>> GetPositionsForAddressAsync(string address, string mapKey = null);
        Task<bool> StartListeningAsync(TimeSpan minimumTime, double minimumDistance, bool includeHeading = false);
    }
}

namespace Plugin.Geolocator
{
    /// <summary>
    /// The device's location: a fixed position that the host sets (null: no fix yet). Listening
    /// reports the position on the main looper once at the start and again whenever the host moves
    /// it. Addresses are looked up in a table the host fills; an unknown address finds nothing, as a
    /// geocoder without a match answers.
    /// </summary>
    public class GeolocatorImplementation : IGeolocator
    {
        readonly object gate = new object();
        readonly Dictionary<string, Position> addresses = new Dictionary<string, Position>(StringComparer.OrdinalIgnoreCase);
        Position position;

        public double DesiredAccuracy { get; set; } = 100;
        public bool IsListening { get; private set; }
        public bool IsGeolocationAvailable { get; set; } = true;
        public bool IsGeolocationEnabled { get; set; } = true;

        public event EventHandler<PositionEventArgs> PositionChanged;

        /// <summary>The fixed position the device reports; setting it while listening raises PositionChanged.</summary>
        public Position Position
        {
            get { lock (gate) return position == null ? null : new Position(position); }
            set
            {
                Position copy = value == null ? null : new Position(value);
                bool listening;
                lock (gate)
                {
                    if (copy != null && copy.Timestamp == default(DateTimeOffset)) copy.Timestamp = DateTimeOffset.Now;
                    position = copy;
                    listening = IsListening;
                }
                if (listening && copy != null) Report(copy);
            }
        }

        /// <summary>Lets GetPositionsForAddressAsync find this address.</summary>
        public void AddAddress(string address, double latitude, double longitude)
        {
            lock (gate) addresses[address ?? ""] = new Position(latitude, longitude);
        }

        public Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false)
        {
            token?.ThrowIfCancellationRequested();
            var current = Position;
            // Without a fix the request times out, which cancels the task as the plugin does.
            if (current == null)
                return Task.FromCanceled<Position>(new CancellationToken(true));
            return Task.FromResult(current);
        }

        public Task<IEnumerable<Position>> GetPositionsForAddressAsync(string address, string mapKey = null)
        {
            if (address == null) throw new ArgumentNullException(nameof(address));
            lock (gate)
            {
                IEnumerable<Position> found = addresses.TryGetValue(address, out var p) ? new[] { new Position(p) } : new Position[0];
                return Task.FromResult(found);
            }
        }

        public Task<bool> StartListeningAsync(TimeSpan minimumTime, double minimumDistance, bool includeHeading = false)
        {
            if (minimumTime.TotalMilliseconds < 0) throw new ArgumentOutOfRangeException(nameof(minimumTime));
            if (minimumDistance < 0) throw new ArgumentOutOfRangeException(nameof(minimumDistance));
            Position current;
            lock (gate)
            {
                if (IsListening) return Task.FromException<bool>(new InvalidOperationException("This Geolocator is already listening"));
                IsListening = true;
                current = position == null ? null : new Position(position);
            }
            if (current != null) Report(current);
            return Task.FromResult(true);
        }

        /// <summary>Location updates arrive on the main looper, as Android delivers them.</summary>
        void Report(Position p)
        {
            new Android.OS.Handler(Android.OS.Looper.MainLooper).Post(() => PositionChanged?.Invoke(this, new PositionEventArgs(new Position(p))));
        }
    }

    public static class CrossGeolocator
    {
        static readonly Lazy<GeolocatorImplementation> implementation = new Lazy<GeolocatorImplementation>(() => new GeolocatorImplementation());

        public static IGeolocator Current => implementation.Value;

        /// <summary>The same object as Current, with the host's controls (position, addresses).</summary>
        public static GeolocatorImplementation Device => implementation.Value;
    }
}
