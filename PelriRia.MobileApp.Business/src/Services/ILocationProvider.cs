/*
 * Location data types: a position record with a copying constructor, event arguments for a new
 * position or for a location error, and an exception that wraps a GeolocationError. The Position
 * copy constructor and PositionEventArgs reject null with ArgumentNullException. Both exception
 * constructors reject any value not defined in GeolocationError.
 */
using System;

namespace PelriRia.MobileApp.Business.Services
{
    public class Position
    {
        public Position()
        {
        }

        /// <summary>
        /// Copies all eight properties one by one into a new instance, so later changes to the
        /// source do not reach the copy.
        /// </summary>
        public Position(Position position)
        {
            if (position == null)
            {
                throw new ArgumentNullException("position");
            }

            this.Timestamp = position.Timestamp;
            this.Latitude = position.Latitude;
            this.Longitude = position.Longitude;
            this.Altitude = position.Altitude;
            this.AltitudeAccuracy = position.AltitudeAccuracy;
            this.Accuracy = position.Accuracy;
            this.Heading = position.Heading;
            this.Speed = position.Speed;
        }

        /// <summary>
        /// The time the location was calculated in DateTimeOffset
        /// </summary>
        public DateTimeOffset Timestamp { get; set; }

        /// <summary>
        /// Latitude in degrees (degrees based on WGS84 datum)
        /// </summary>
        public double Latitude { get; set; }

        /// <summary>
        /// Longitude in degrees (degrees based on WGS84 datum)
        /// </summary>
        public double Longitude { get; set; }

        /// <summary>
        /// Altitude in meters
        /// </summary>
        public double? Altitude { get; set; }

        /// <summary>
        /// This is nullable like the altitude, heading and speed readings, and the copy constructor
        /// keeps a null as null.
        /// </summary>
        public double? Accuracy { get; set; }

        /// <summary>
        /// Accuracy of the altitude in meters
        /// </summary>
        public double? AltitudeAccuracy { get; set; }

        /// <summary>
        /// Course in degrees
        /// </summary>
	    public double? Heading { get; set; }

        /// <summary>
        /// Speed in meters per seconds
        /// </summary>
	    public double? Speed { get; set; }
    }

    public class PositionEventArgs : EventArgs
    {
        public PositionEventArgs(Position position)
        {
            if (position == null)
            {
                throw new ArgumentNullException("position");
            }

            // Stores the given reference rather than a copy, so changes to that Position are seen
            // through these arguments.
            this.Position = position;
        }

        public Position Position { get; private set; }
    }

    public class GeolocationException : Exception
    {
        /// <summary>
        /// The base message is built before the check runs; for an undefined value such as
        /// (GeolocationError)99 the text would read 99, but an ArgumentException is thrown before
        /// this exception is ever returned.
        /// </summary>
        public GeolocationException(GeolocationError error)
            : base("A geolocation error occured: " + error.ToString())
        {
            if (!Enum.IsDefined(typeof(GeolocationError), error))
            {
                throw new ArgumentException("error is not a valid GelocationError member", "error");
            }

            this.Error = error;
        }

        public GeolocationException(GeolocationError error, Exception innerException)
            : base("A geolocation error occured: " + error.ToString(), innerException)
        {
            if (!Enum.IsDefined(typeof(GeolocationError), error))
            {
                throw new ArgumentException("error is not a valid GelocationError member", "error");
            }

            this.Error = error;
        }

        public GeolocationError Error { get; private set; }
    }

    public class PositionErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Unlike GeolocationException, any value is accepted here, including values outside the
        /// enum.
        /// </summary>
        public PositionErrorEventArgs(GeolocationError error)
        {
            this.Error = error;
        }

        public GeolocationError Error { get; private set; }
    }
}
