/*
 * Sends one conversion ping from five command-line arguments.
 */
#:project ../src/GoogleConversionTracking.csproj
using GoogleConversionTracking;

GoogleConversionPing.PingWithConversionId (args [0], args [1], args [2], bool.Parse (args [3]), bool.Parse (args [4]));
